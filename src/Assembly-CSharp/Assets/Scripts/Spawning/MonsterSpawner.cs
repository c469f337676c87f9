using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Monster spawner.
/// Spawns the wave by parsing GroupContainer.
/// Can resume wave spawning when level is changed by storing the counters.
/// </summary>
[AddComponentMenu(
        "Scripts/Spawning/Monster Spawner")]
public class MonsterSpawner : MonoBehaviour
{
    /// <summary>
    /// The path that the monsters will walk.
    /// </summary>
    [Tooltip("The path that the monsters will walk.")]
    public Path path;
	
    /// <summary>
    /// Filled by SpawningManager.cs GroupContainer.
    /// </summary>
	public List<MonsterGroup> groupList = new List<MonsterGroup>();
	
    /// <summary>
    /// Array from groupList.
    /// </summary>
    private MonsterGroup[] groupsToSpawn;
	
    /// <summary>
    /// Current group to spawn.
    /// </summary>
    private int currentGroup;
	
    /// <summary>
    /// Range in which the monsters are spawned.
    /// </summary>
    [Range(0.0f, 10.0f)]
    [Tooltip("Range in which the monsters are spawned.")]
    public float spawnRange = 2.0f;
	
    /// <summary>
    /// Toggle spawnInProgress if MonsterSpanwer coroutine started;
    /// </summary>
    public bool spawnInProgress;
	
    /// <summary>
    /// Shared by all spawners. It counts SpawnWave coroutines started with sceneSpawner set that
    /// have not finished.
    /// </summary>
    private static int spawnersInProgress = 0;
	
	/// <summary>
	/// Used by MonsterSpawner to check SurvivalMode activity.
	/// </summary>
	[HideInInspector]
	public bool survivalMode;
	
    /// <summary>
    /// Sets group to spawn. Called by SpawningManager.cs
    /// </summary>
    public void Init()
    {
        // groupList is consumed here. A spawner with no groups is deactivated.
        groupsToSpawn = groupList.ToArray();
        groupList.Clear();
        if (groupsToSpawn.Length == 0)
        {
            gameObject.SetActive(false);
        }
		// Every spawner's Init resets the shared counter, so Init must run before any wave starts.
		spawnersInProgress = 0;
    }
    
    /// <summary>
    /// helper function to get prefab ready for walking. Used in spawning and level change to get
    /// prodcut of the path walking.
    /// </summary>
    public static void SetupEntityOnPath(GameObject gameObject, Path walkPath, Vector3 offset, float progress)
    {
        // PathWalker takes priority. A TargetPathWalker gets path and progress but no offset.
        PathWalker walker = gameObject.GetComponent<PathWalker>();
        if (walker)
        {
            walker.path = walkPath;
            walker.progress = progress;
            walker.offset = offset;
        }
        else
        {
            TargetPathWalker targetWalker = gameObject.GetComponent<TargetPathWalker>();
            if (targetWalker)
            {
                targetWalker.path = walkPath;
                targetWalker.progress = progress;
            }
        }
    }
    
    /// <summary>
    /// spawn group of monster given on start point
    /// algo - list of monster types and monster counts. fill array (count indexes) of monster types.
    /// randomize array. start using the array, creating the monsters.
    /// 'localTargetToMoveTo' is local target. From markers or players.
    /// </summary>
    public static IEnumerator SpawnWave(MonsterGroup wave, Path walkPath, Vector3 baseOffset, float range,
       float progress, bool sceneSpawner = false)
    {
		// Only scene spawns count toward SpawnInProgress.
		if (sceneSpawner) {
			spawnersInProgress++;
		}
		
        //pick point on path.
        Vector3 spawnPos = walkPath.GetPos(progress) + baseOffset;

        //calculate number of monsters.
        int totalMonsters = 0;
        foreach (MonsterType type in wave.monsters)
        {
            totalMonsters += type.count;
        }
        // Counts 2 and 1 give [0, 0, 1], which is shuffled below so types interleave.
        int[] monsterType = new int[totalMonsters];

        //fill monster types up to number of monsters.
        int monsterTypeId = 0;
        int typeId = 0;
        while (typeId < wave.monsters.Length)
        {
            int count = 0;
            while (count < wave.monsters[typeId].count)
            {
                monsterType[monsterTypeId + count] = typeId;
                count++;
            }
            monsterTypeId += wave.monsters[typeId].count;
            typeId++;
        }
			Helpers.RandomizeArray(ref monsterType);

        //for each monster type element create a mosnter
        foreach (int typeIndex in monsterType)
        {
			var type = wave.monsters[typeIndex];
	
            //randomize offset with respect to spawn range and create monster.
            Vector3 offset = new Vector3(Random.Range(0.0f, range), 0.0f, Random.Range(-range, range));
			GameObject gameObj = Instantiate(type.entity.gameObject, spawnPos + offset, new Quaternion());

            SetupEntityOnPath(gameObj, walkPath, offset + baseOffset, progress);
			
            //wait intercal until next spawn.
            yield return new WaitForSeconds(wave.monsterSpawnInterval);
        }
		
		if (sceneSpawner) {
			spawnersInProgress--;
		}

    }
    
    /// <summary>
    /// Find the group of given wave and send it to spawning.
    /// </summary>
    public IEnumerator SpawnNextGroup()
    {
        // Each call starts at most one group and advances currentGroup. Once all groups are used
        // it does nothing.
        if (currentGroup < groupsToSpawn.Length)
        {
            if (groupsToSpawn[currentGroup] == null) yield return 0;
            MonsterGroup group = groupsToSpawn[currentGroup];
            if (group == null) yield return 0;
            StartCoroutine(SpawnWave(group, path, Vector3.zero, spawnRange, 0.0f, true));
            currentGroup++;
        }
    }
	
	public IEnumerator SpawnNextGroupSurvivalMode(MonsterGroup group)
	{
		StartCoroutine(SpawnWave(group, path, Vector3.zero, spawnRange, 0.0f, true));
		yield return 0;
	}
    
    /// <summary>
    /// Check is all waves are spawned
    /// </summary>
    public bool Completed()
    {
		// Survival spawners never finish, so VictoryManager never sees them all completed.
		if (survivalMode) return false; // Never complete. Plays Endless.
        return (currentGroup >= groupsToSpawn.Length);
    }
    
    /// <summary>
    /// Check is spawning is in progress.
    /// </summary>
	/// 
	public static bool SpawnInProgress ()
	{
		return spawnersInProgress > 0;
    }

	
	
	void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, Vector3.one*2.0f);
		float iterationStep = 0.01f;
	
        Quaternion qout = Quaternion.AngleAxis(90.0f, Vector3.up);
        // Draws 100 pairs of spheres, spawnRange to either side of the path, marking the spawn
        // band.
        for (float indx = 0; indx < 1.0f; indx+=iterationStep)
        {
			Vector3 position = path.GetPointBezier(indx);
			Vector3 directionNormalised = qout * path.GetDirectionBezier(indx);
			directionNormalised = directionNormalised.normalized * spawnRange;
			
			Gizmos.color = path.color;
            Gizmos.DrawSphere(position - directionNormalised, 0.2f);
            Gizmos.DrawSphere(position + directionNormalised, 0.2f);
        }
     
    }
}
