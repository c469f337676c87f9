/*
 * On level completion, tells the completion menu the outcome in either case. It shows that menu on
 * victory or the potion screen on defeat, then saves player progress to file.
 */
using UnityEngine;
using Menus;

[AddComponentMenu("Scripts/EventListener/LevelCompleted")]
public class LevelCompletedEventListener : EventListener<LevelCompletedEvent> {

	public LevelCompleted menu;
	public PotionScreen potionMenu;

	public override void OnEvent(LevelCompletedEvent e) {
		menu.SetVictory(e.victory);

		if (e.victory) {
			GetComponent<MenuManager>().ShowMenu(menu);         
		} else {
			GetComponent<MenuManager>().ShowMenu(potionMenu);
		}		

		PlayerProgressInstance.instance.SaveToFile();
	}
}
