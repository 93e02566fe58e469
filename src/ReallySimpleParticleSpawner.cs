using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Spawns one emitter from the pool named poolName every spawnInterval seconds; nothing here
/// despawns them.
/// </summary>
public class ReallySimpleParticleSpawner : MonoBehaviour
{
	// Prefab to spawn
	public string poolName;
	public ParticleSystem prefab;
	
	// How often to spawn
	public float spawnInterval = 1f;
		
	/// <summary>
	/// The coroutine stops when this GameObject is deactivated or destroyed.
	/// </summary>
	void Start()
	{
		// Start the coroutine we define below
		StartCoroutine(ParticleSpawner());
	}
	
	// Example of a coroutine
	IEnumerator ParticleSpawner()
	{
		// Loop forever.  
		while (true)
		{
			// NOTE: This is a "worst case" scenario for allocations.  
			// If you're repeatedly spawning and despawning something for a short
			// period of time, the cached references technique is best.
			// If you're spawning something for a longer period of time, the way
			// below is ok.
			// Finally, in cases where you just spawn something once and you don't
			// need to have a persistant reference to it, just call Spawn with no storing
			// and what's below doesn't apply.

			// Spawn from original prefab, but cached transform and 
			// rotation for better speed.   Instantiation speed pt. 1.
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			
			// Yield here to make this function a coroutine and wait spawnInterval seconds before looping again
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
