using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;

	public float spawnInterval = 0.25f;

	/// <summary>
	/// The pool named particlesPoolName must already be in PoolManager.Pools when Start runs.
	/// </summary>
	IEnumerator Start()
	{
		SpawnPool particlesPool = PoolManager.Pools[ particlesPoolName ];

		// Cache the prefab and it's transform for better speed.  
		// Instantiation speed pt. 1.
		ParticleSystem prefab = particleSystemPrefab;
		// Read only once, so later moves of the prefab's transform are ignored.
		Vector3 prefabPosition = prefab.transform.position;
		Quaternion prefabRot = prefab.transform.rotation;

		// Each cycle spawns three emitters: one watched until dead, one despawned after 2 s, and a
		// last one spawned 2 s later.
		while( true )
		{
			yield return new WaitForSeconds(spawnInterval);

			// See ReallySimpleParticleSpawner.cs for comments about spawning.
			ParticleSystem emitter = particlesPool.Spawn( prefab, prefabPosition, prefabRot );

			// Wait while the particles are alive
			while( emitter.IsAlive( true ) )
			{
				// It's ok to check IsAlive every frame here since this is an example, 
				// but don't do that for every particle emitter you have.
				// The proper way is to just give the particles a generous life 
				// time and then just despawn one after that time frame expires.

				yield return new WaitForSeconds( 3 );
			}

			// A second way shows how we can use the second parameter of spawn
			// to despawn the particle without the need for extra calls to
			// despawn them. It is exactly as if you called
			// particlesPool.Spawn( prefab, prefabPosition, prefabRot ); and then
			// particlesPool.Despawn( inst.transform, 2 );
			ParticleSystem inst = particlesPool.Spawn( prefab, prefabPosition, prefabRot );
			// Despawns 2 s after this call, the same span as the wait below.
			particlesPool.Despawn( inst.transform, 2f );
			
			yield return new WaitForSeconds( 2f );

			particlesPool.Spawn( prefab, prefabPosition, prefabRot );
		}
	}
}
