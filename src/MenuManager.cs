using DG.Tweening;
using Prime31;
using UnityEngine;
using QUADETRA.QUADETRACockpit;

public class MenuManager : MonoBehaviour {
	public static MenuManager instance;
	public GameObject QuitGameMenu;
	public NoLifePopup noLife;
	public GameObject menus;				//Panel for achievements, shop, home and settings menu

	public GameObject achievementIndication;		//On achievement button, tells if there are achievements to collect
	public MenuChoiceButton[] menuIndicators;		//Arrow buttons to change menu

	public float movement;		//How much the camera moves between menu
	public int home;			//Menu corresponding to home
	public int minScreen;		//Indicate the far left screen index (negative number)

	int currentMenu;

	void Awake(){
		instance = this;
	}

	void Start () {
		noLife.Hide ();		//Hide pop-up if active

		//Show indication if there are achievements to collect on the achievement button
		bool active = AchievementManager.waitingToCollect.Count > 0;
		achievementIndication.SetActive (active);

		QuitGameMenu.SetActive (false);

		ResetPosition ();
	}

	public static void ToggleQuitMenu() {
		instance.QuitGameMenu.SetActive (!instance.QuitGameMenu.activeSelf);
	}

	/// <summary>
	/// targetMenu indexes menuIndicators directly, so it must lie between 0 and
	/// menuIndicators.Length - 1.
	/// </summary>
	public static void SetMenu(int targetMenu){
        ///Log analytics on dashboard

        if (targetMenu == 0)
        {
            FlurryAnalytics.logEvent("Achievement Screen");
        }
        else
            if (targetMenu == 2)
        {
            FlurryAnalytics.logEvent("Shop Screen");
        }
        else if (targetMenu == 3)
        {
            FlurryAnalytics.logEvent("Settings Screen");
        }

		//Put indicator on the old selected button
		instance.menuIndicators [instance.currentMenu].Release ();

		//Put indicator on the new selected button
		instance.menuIndicators [targetMenu].Press ();

		instance.currentMenu = targetMenu;

        // Panel x is movement * (targetMenu + minScreen); with minScreen -1 and movement 10, menu
        // 3 slides to 20 and menu 1 to 0.
        instance.menus.transform.DOLocalMoveX (instance.movement * (targetMenu + instance.minScreen), Animations.animationTime).SetEase (Animations.MenuScrollEase);
	}

	/// <summary>
	/// Menu 3 is taken as settings here and in the analytics above; keep both in step with the
	/// scene layout.
	/// </summary>
	public static bool IsSettings(){
		return instance != null && instance.currentMenu == 3;
	}

	public static bool IsHome(){
		return instance != null && instance.currentMenu == instance.home;
	}

	public static void GoHome(){
		SetMenu (instance.home);
	}

	/// <summary>
	/// Disable all menu indicators
	/// </summary>
	public static void ResetPosition(){
		// Release every indicator first so only one stays pressed after the reset.
		foreach (var indicator in instance.menuIndicators)
			indicator.Release ();

		//Set the panel at home
		instance.menus.transform.localPosition = Vector2.zero;

		//Set default indicator (if not zero it starts to the right)
		instance.currentMenu = Mathf.Abs (instance.minScreen);

		//Toggle the indicator
		instance.menuIndicators [instance.currentMenu].Press ();
	}
}
