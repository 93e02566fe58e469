/*
 * Activates one randomly chosen module when enabled and deactivates the others.
 */
using UnityEngine;

public class coinRandomizer : MonoBehaviour {
	
	public GameObject[] Modules;
	public int RandomNum;
	void OnEnable () {
		// Integer Random.Range excludes Modules.Length, so the index is in range; only indices 0
		// to 3 are ever switched off.
		RandomNum = Random.Range(0, Modules.Length);
		Modules[RandomNum].SetActive(true);
		
		if (RandomNum != 0)
		{
			if (Modules.Length >= 0)
				Modules[0].SetActive(false);
		}

		if (RandomNum != 1)
		{
			if (Modules.Length > 1)
				Modules[1].SetActive(false);
		}
	
		if (RandomNum != 2)
		{
			if (Modules.Length > 2)
				Modules[2].SetActive(false);
		}
		
		if (RandomNum != 3)
		{
			if (Modules.Length > 3)
				Modules[3].SetActive(false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
