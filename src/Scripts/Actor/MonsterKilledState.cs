using UnityEngine;

/// <summary>
/// Stages of a monster's death raised with MonsterKilledEvent.
/// </summary>
public enum MonsterKilledState {
	Dying,
	Dead
}
