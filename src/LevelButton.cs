using UnityEngine;
using UnityEngine.UI;

namespace WelnoRio
{
    /// <summary>
    /// One level's dot on the map.
    /// </summary>
    public class LevelButton : MonoBehaviour
    {
        [SerializeField]
        private Button buttonRef;

        public bool Interactable
        {
            get { return buttonRef.interactable; }
            set { buttonRef.interactable = value; }
        }

        public RectTransform Rect => transform as RectTransform;
    }
}
