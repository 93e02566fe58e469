/*
 * Logs when this object is spawned from or despawned into a SpawnPool, naming the object and the
 * pool. The pool calls these methods by name.
 */
using UnityEngine;
using PathologicalGames;

public class OnSpawnedExample : MonoBehaviour
{
	void OnSpawned(SpawnPool pool)
	{
		Debug.Log( string.Format( "OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", 
			name, pool.poolName ) );
	}

	void OnDespawned(SpawnPool pool)
	{
		Debug.Log( string.Format( "OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", 
			name, pool.poolName) );
	}
}
