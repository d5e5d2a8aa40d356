using UnityEngine;

namespace WelnoRio
{
    /// <summary>
    /// The level map's dots, one LevelButton a level, and the fog over the levels still locked.
    /// </summary>
    public class Dots : MonoBehaviour
    {
        [SerializeField]
        private LevelButton[] buttons = new LevelButton[0];

        [SerializeField]
        private RescaleFog fogRef;

        private static int Unlocked => GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value;

        private RectTransform RectSelf => (RectTransform)transform;

        // Awake, before the map's OnOpen, where the reward step shuts its dot until it shows it.
        private void Awake()
        {
            RefreshStars();
            RefreshGlow();
        }

        public LevelButton GetDot(int level)
        {
            return buttons[level];
        }

        /// <summary>
        /// Pixels from the map's bottom left corner, the frame ScreenLevelSelect scrolls in.
        /// </summary>
        public Vector3 GetDotPosPx(int level)
        {
            return RectSelf.InverseTransformPoint(buttons[level].Rect.position) - (Vector3)RectSelf.rect.min;
        }

        public Vector3 GetDotUnlockedPx()
        {
            return GetDotPosPx(Mathf.Min(Unlocked, buttons.Length - 1));
        }

        /// <summary>
        /// Levels below the unlocked one are won and show their star; up to it they are open.
        /// </summary>
        public void RefreshStars()
        {
            int unlocked = Unlocked;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Interactable = i <= unlocked;
                buttons[i].SetStar(i < unlocked);
            }
        }

        /// <summary>
        /// The unlocked level glows, and the fog starts one dot above it.
        /// </summary>
        public void RefreshGlow()
        {
            int unlocked = Unlocked;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetGlow(i == unlocked);
            }
            int last = Mathf.Min(unlocked, buttons.Length - 1);
            float top = GetDotPosPx(last).y + buttons[last].Rect.rect.height;
            fogRef.Rescale(top / RectSelf.rect.height, unlocked);
        }
    }
}
