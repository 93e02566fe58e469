/*
 * When the object named Player enters this trigger, launches it through gameControll's player.
 */
using UnityEngine;

public class Catapault : MonoBehaviour {

	public GameControll gameControll;
	public GameObject particle;


	private void OnTriggerEnter(Collider other) {
		if (other.name == "Player") {
			gameControll.player.Catapault();
		}

	}
}
