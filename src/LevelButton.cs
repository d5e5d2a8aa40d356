using UnityEngine;
using UnityEngine.UI;

namespace WelnoRio
{
    /// <summary>
    /// One level's dot on the map: open up to the unlocked level, a star once won, a glow on the
    /// level to play next.
    /// </summary>
    public class LevelButton : MonoBehaviour
    {
        [SerializeField]
        private Button buttonRef;

        [SerializeField]
        private GameObject starRef;

        [SerializeField]
        private GameObject glowRef;

        [SerializeField]
        private int level;

        [SerializeField]
        private GameObject rewardRef;

        public bool Interactable
        {
            get { return buttonRef.interactable; }
            set { buttonRef.interactable = value; }
        }

        public RectTransform Rect => transform as RectTransform;

        public void SetStar(bool on)
        {
            starRef.SetActive(on);
        }

        public void SetGlow(bool on)
        {
            glowRef.SetActive(on);
        }

        /// <summary>
        /// The button's click; a locked dot's button takes none.
        /// </summary>
        public void OnClicked()
        {
            ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
            if (GlobalBehaviour<ProfileLoader>.Instance.Active.HasReward(level))
            {
                // A reward waiting on the dot is claimed instead of playing the level.
                rewardRef.SetActive(false);
                mgr.ScrReward.SetReward(level);
                mgr.ScrReward.SetMagic(Resources.Load<LevelData>("Levels/Level" + (level + 1)).RewardSpell);
                mgr.Push(mgr.ScrReward);
                return;
            }
            mgr.ScrLevelSelect.LoadLevel(level);
        }

        private void OnEnable()
        {
            rewardRef.SetActive(GlobalBehaviour<ProfileLoader>.Instance.Active.HasReward(level));
        }
    }
}
