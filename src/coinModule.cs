using UnityEngine;

public class coinModule : MonoBehaviour {
	void OnEnable () {
		// Every child coin is switched back on, so a reused module shows all its coins again.
		foreach (Transform coin in transform)
			coin.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
