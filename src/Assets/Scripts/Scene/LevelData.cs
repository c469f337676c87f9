/*
 * Holds the money bonus configured for a level.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Scene/Level Data")]
public class LevelData : MonoBehaviour {

	public int moneyBonus;

}
