/*
 * Shows or hides the menu's overlay widgets to match the menu screen on top of the screen manager.
 * UpdateOverlays hides them when no screen is open. Otherwise it turns on the overlay parent and
 * sets the back button and gold from the top screen's flags. It shows the map widgets only on the
 * level select screen, and shows and locks the shop and defense buttons according to the active
 * profile.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuOverlays : MonoBehaviour {

	[SerializeField] private GameObject overlaysParent;
	[SerializeField] private Button buttonBack;
	[SerializeField] private GameObject gold;
	[SerializeField] private Button buttonShop;
	[SerializeField] private GameObject lockShop;
	[SerializeField] private Button buttonDefense;
	[SerializeField] private GameObject lockDefense;
	[SerializeField] private Button buttonSettings;
	[SerializeField] private Button buttonComic;
	[SerializeField] private UiButtonCollectNotification buttonNotify;
	[SerializeField] private StarsOverlay stars;

	[SerializeField] private GameObject debugK2p;

	private ScreenMgrMenu m_scrMgr;
	/// <summary>
	/// Looks up the singleton screen manager on first use and caches it, asking again only while
	/// the cached value is null.
	/// </summary>
	private ScreenMgrMenu scrMgr {
		get {
			if((m_scrMgr==null)) {
				m_scrMgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
			}
			return m_scrMgr;
		}
	}

	public Button Shop {
		get { return buttonShop; }
	}
	public Button Defense {
		get { return buttonDefense; }
	}
	
	public void UpdateOverlays() {
		if(scrMgr.OpenedCount==0) {
			DisableOverlays();
			return;
		} 
		ScreenMenuBase scrTop = scrMgr.GetTop();
		if(scrTop==null) {
			DisableOverlays();
			return;
		}
		
		overlaysParent.SetActive(true);

		// Toggles only when the flag differs from the current state, so repeated updates leave the
		// object alone.
		if(scrTop.ShowBack != buttonBack.gameObject.activeSelf) {
			buttonBack.gameObject.SetActive(scrTop.ShowBack);
		}
		if(scrTop.ShowCoins != gold.activeSelf) {
			gold.SetActive(scrTop.ShowCoins);
		}

		// True only when the top screen is the level select screen.
		bool showMapJuiceOverlays = scrTop==scrMgr.ScrLevelSelect;
		if(debugK2p) {
			bool showK2p = showMapJuiceOverlays;
			debugK2p.SetActive(showK2p);
		}
		buttonSettings.gameObject.SetActive(showMapJuiceOverlays);
        buttonComic.gameObject.SetActive(showMapJuiceOverlays);
		buttonNotify.gameObject.SetActive(showMapJuiceOverlays);
        stars.gameObject.SetActive(showMapJuiceOverlays);

		// Without a profile loader, the shop and defense buttons keep their current state.
		if(GlobalBehaviour<ProfileLoader>.HasInstance) {
			Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

			// Also shown while the tutorial's current step is the open-shop step, so the player
			// can press it.
			bool buttonShouldBeActive = showMapJuiceOverlays
				|| (scrTop==scrMgr.ScrTutorial && scrMgr.ScrTutorial.TutorialCurrent is TutOpenShop);
			// Interactivity and the lock icon are set only when visibility changes.
			if(buttonShouldBeActive!=buttonShop.gameObject.activeSelf) {
				buttonShop.gameObject.SetActive(buttonShouldBeActive);
				buttonShop.enabled = profile.AnySpellUnlocked;
				lockShop.SetActive(!profile.AnySpellUnlocked);
			}

			buttonShouldBeActive = showMapJuiceOverlays
				|| (scrTop==scrMgr.ScrTutorial && scrMgr.ScrTutorial.TutorialCurrent is TutOpenDefense);
			if(buttonShouldBeActive!=buttonDefense.gameObject.activeSelf) {
				buttonDefense.gameObject.SetActive(buttonShouldBeActive);
				buttonDefense.enabled = profile.AnySpellUnlocked;
				lockDefense.SetActive(!profile.AnySpellUnlocked);
			}
		}
	}
	
	private void DisableOverlays() {
		buttonBack.gameObject.SetActive(false);
		gold.SetActive(false);
		buttonShop.gameObject.SetActive(false);
		buttonDefense.gameObject.SetActive(false);
		buttonSettings.gameObject.SetActive(false);
        buttonComic.gameObject.SetActive(false);
    }
}
