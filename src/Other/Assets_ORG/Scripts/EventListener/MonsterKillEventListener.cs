/*
 * Counts monsters currently dying from MonsterKilledEvents. In LateUpdate it raises a
 * screen-centered fade-up text whenever that count rose since last frame and is at least
 * minMonsterDying.
 */
using UnityEngine;

[AddComponentMenu("Scripts/EventListener/Monster Kill Event Listener")]
public class MonsterKillEventListener : EventListener <MonsterKilledEvent> {

	public int minMonsterDying = 2;
	public LocalizedStringId[] localizedText;

	public int size;
	public Color color;

	private int monstersDying;
	private int prevMonsterDying;
	
	public override void OnEvent(MonsterKilledEvent e) {
		if (e.state == MonsterKilledState.Dying) {
			monstersDying++;
		} else if (e.state == MonsterKilledState.Dead) {
			monstersDying--;
		}
	}

	void LateUpdate() {
		// Several deaths within one frame produce a single message, because the count is compared
		// with the previous frame's count.
		if (monstersDying > prevMonsterDying && monstersDying >= minMonsterDying) {
			Vector3 o = Vector3.zero;
			o.x = Screen.width/2;
			o.y = Screen.height/2;

			// With a minimum of 2 and three texts, 2 dying picks entry 0, 3 picks entry 1, and 4
			// or more stay on entry 2.
			var index = Mathf.Min(monstersDying - minMonsterDying, localizedText.Length - 1);

			EventManager.instance.RaiseEvent(new TextFadeUpEvent(localizedText[index].GetString(), o, size, color));
		}

		prevMonsterDying = monstersDying;
	}
}
