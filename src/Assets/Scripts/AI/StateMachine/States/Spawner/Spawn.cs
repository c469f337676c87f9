/*
 * A spawner state triggered by the OnSpawn animation callback or by a direct OnSpawn call with an
 * offset. The coroutine plays the optional spawn effect and runs MonsterSpawner.SpawnWave along
 * this walker's path from its current progress. When the wave finishes it broadcasts
 * SpawnCompleted, without requiring any receiver.
 */
using UnityEngine;
using System.Collections;

namespace Spawner
{
	[AddComponentMenu("Scripts/AI/StateMachine/States/Spawner/Spawn")]
	public class Spawn : State
	{
		public MonsterGroup group;
		public StateEffect spawnEffect;

		public override void Enter()
		{
		}

		IEnumerator SpawnCoroutine(Vector3 offset)
		{
			if (spawnEffect != null)
			{
				spawnEffect.Start(transform);
			}
			
			PathWalker walker = GetComponent<PathWalker>();
			IEnumerator e = MonsterSpawner.SpawnWave (group, walker.path, offset, 1.0f, walker.progress, false);
			while (e.MoveNext ())
				yield return e.Current;
			
			BroadcastMessage("SpawnCompleted", SendMessageOptions.DontRequireReceiver);

			yield return 0;
		}
		
		[AnimationEventCallback]
		public void OnSpawn()
		{
			PathWalker walker = GetComponent<PathWalker>();
			StartCoroutine(SpawnCoroutine(walker.offset));
		}

		public void OnSpawn(Vector3 offset)
		{
			StartCoroutine(SpawnCoroutine(offset));
		}
	}
}
