using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour
{
	// Prefab to spawn
	public AudioSource prefab;
	
	// How often to spawn
	public float spawnInterval = 2f;

	// The pool, cached for perfomance.  Instantiation speed pt. 2.
	private SpawnPool pool;
	
	void Start()
	{
		// Note, this would be better cached, in Awake() even, but this is fine for example
		pool = GetComponent<SpawnPool>();
		
		// Start the coroutine we define below.
		StartCoroutine(Spawner());
	}
	
	// Example of a coroutine
	IEnumerator Spawner()
	{
		// Loop forever.  
		while (true)
		{
			// Spawn from original prefab, but cached transform and 
			// rotation for better speed.   Instantiation speed pt. 1.
			var inst = pool.Spawn(prefab, transform.position, transform.rotation);
			
			// Pitch it up or down by 30%
			inst.pitch = Random.Range(0.7f,1.4f);
			
			// Yield here to make this function a coroutine and wait spawnInterval seconds before looping again
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
