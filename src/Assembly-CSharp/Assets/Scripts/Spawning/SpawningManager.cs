using UnityEngine;

/// <summary>
/// Spawning manager.
/// </summary>
[AddComponentMenu(
        "Scripts/Spawning/Spawning Manager")]
public class SpawningManager : MonoBehaviour
{
	[HideInInspector]
    public int waveCount;
    [HideInInspector]
    public int currentWave;
    
	public MonsterSpawner[] spawners;
	
	private SurvivalMode survivalMode;
	
    // Use this for initialization
    private void Start ()
    {
		survivalMode = FindObjectOfType<SurvivalMode>();
		
		if (survivalMode != null) {
			currentWave = 0;
			// int.MaxValue keeps currentWave < waveCount true, so WaveClearedEvent fires after
			// every survival wave past the first.
			waveCount = int.MaxValue;
			foreach (MonsterSpawner spawner in spawners) {
				spawner.survivalMode = true;
			}
		} else {
	        GroupContainer container = FindObjectOfType<GroupContainer>();
	        int spawnersCount = spawners.Length;
	        //parse container and set groups.
	        for (int index = 0; index < container.groups.Length; index++)
	        {
	            // Round robin: 5 groups over 2 spawners gives spawner 0 groups 0, 2, 4 and spawner
	            // 1 groups 1, 3. spawners must not be empty.
	            spawners[index % spawnersCount].groupList.Add(container.groups[index]);
	        }
	        //start only after all groups are set.
	        foreach (MonsterSpawner spawner in spawners)
	        {
	            spawner.Init();
	        }
	        CalculateWaveCount(spawnersCount, container.groups.Length);
	        currentWave = 0;
		}
    }
    
    /// <summary>
    /// Helper: calculate total number of waves.
    /// </summary>
    private void CalculateWaveCount(int spawnersCount, int containersCount)
    {
        // Ceiling division: 5 groups over 2 spawners gives 3 waves.
        waveCount = containersCount / spawnersCount;
        if (containersCount % spawnersCount != 0)
        {
            waveCount++;
        }
    }
    
    /// <summary>
    /// Helper: fire up the next wave for all scene spanners.
    /// </summary>
    private void SpawnNextWave()
    {
        currentWave++;
        // Extra calls after the last wave leave currentWave at waveCount.
        currentWave = Mathf.Clamp(currentWave, 0, waveCount);
        foreach (MonsterSpawner spawner in spawners)
        {
            StartCoroutine(spawner.SpawnNextGroup());
        }
    }
	
	/// <summary>
	/// Helper: fire up the next wave for all scene spanners on SurvivalMode .
	/// </summary>
	private void SpawnNextWaveSurvivalMode() 
	{
		currentWave++;
		survivalMode.PrepareForNextWave();
		for (int i = 0; i < spawners.Length; i++) {
			MonsterGroup group = survivalMode.GenerateGroup(i);
			StartCoroutine(spawners[i].SpawnNextGroupSurvivalMode(group));
		}
	}

    // Update is called once per frame
    void Update()
    {
        //fire up new wave if all monsters has been killed and no current wave in progress.
        if (Monster.AllMonstersKilled()&&
            !MonsterSpawner.SpawnInProgress())
        {
            // No event before the first wave (currentWave 0) or once the final wave is reached.
            if ((currentWave > 0)&&(currentWave < waveCount))
            {				
                EventManager.instance.RaiseEvent(new WaveClearedEvent());
            }
			if (survivalMode == null) {
            	SpawnNextWave();
			} else {
				SpawnNextWaveSurvivalMode();
			}
        }
    }
	
	void OnDestroy ()
	{
		if (survivalMode != null) {
			// Destroying it runs SurvivalMode.OnDestroy, which clears isSurvivalMode.
			Destroy(survivalMode.gameObject);
		}
	}
}
