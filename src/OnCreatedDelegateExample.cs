using UnityEngine;
using PathologicalGames;
using System;
							
// Call a delegate after a pool spawns/finds it
public class OnCreatedDelegateExample : MonoBehaviour
{
	void Awake()
	{
		// The "Audio" pool isn't available yet because PoolManager will run this script
		// before the pool is added. We can add this delegate and
		// when the pool is created our delegate will run.
		// Note that we could add other delegates for other pools, too.
		PoolManager.Pools.AddOnCreatedDelegate( "Audio", RunMe);
	}
	
	// This method will be called once the new pool is made, but before 
	// any items are instantiated inside of it.
	public void RunMe(SpawnPool pool)
	{
		// Given the created pool, so poolName is "Audio" for this registration.
		Debug.Log("Delegate ran for pool "+pool.poolName);
	}
}
