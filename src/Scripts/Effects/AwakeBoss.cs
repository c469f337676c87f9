/*
 * On its animation event, activates the boss object and sends it the OnBossAwake message.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/AwakeBoss")]
public class AwakeBoss : Effect {
  public AILogic boss;

  public AwakeBoss() {
  }

  [AnimationEventCallback]
  public void OnBossAwake() {
    boss.gameObject.SetActive(true);
    boss.BroadcastMessage("OnBossAwake");
  }
}
