/*
 * Outside survival mode, shows each intro screen on the scene's Canvas and makes its close button
 * return to the menu current at start.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Scene/Level Intro")]
public class LevelIntro : MonoBehaviour {

	public Menu[] screens;

	private MenuManager menuManager;

	private Menu ingameMenu;

	void Start() {
	    if (SurvivalMode.isSurvivalMode) {
	        return;
	    }
        
        Canvas canvas = FindObjectOfType<Canvas>();
	    menuManager = FindObjectOfType<MenuManager>();
	    // Captured before any intro is shown, so closing returns to the in-game menu.
	    ingameMenu = menuManager.currentMenu;
        foreach (var screen in screens) {
            var screenGo = Instantiate(screen);
            screenGo.transform.SetParent(canvas.transform, false);
            menuManager.ShowMenu(screenGo);
	        screenGo.closeBtn.onClick.AddListener(() => {
                menuManager.ShowMenu(ingameMenu);
	        });
	    }
	}
}
