/*
 * Each frame shows the current wave from the SpawningManager. It adds "/total" unless waveCount is
 * Int32.MaxValue, which the code treats as having no total.
 */
using System;
using UnityEngine;

namespace HUD
{
  /// <summary>
  ///   Responsible for showing current wave information.
  /// </summary>
  [AddComponentMenu("Scripts/GUI/HUD/Wave Counter")]
  public class WaveCounter : MonoBehaviour
  {
    UnityEngine.UI.Text counter;
    SpawningManager spawnManager;

    void Start()
    {
      // Requires a child named Counter carrying a Text.
      counter = transform.FindChild("Counter").GetComponent<UnityEngine.UI.Text>();
      spawnManager = FindObjectOfType<SpawningManager>();
    }
    
    void Update()
    {
	    counter.text = spawnManager.currentWave.ToString();
      if (spawnManager.waveCount != Int32.MaxValue)
        counter.text += "/" + spawnManager.waveCount;
    }
  }
}
