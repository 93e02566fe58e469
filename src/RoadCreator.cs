/*
 * Sets Globals.createNewRoadNotification once while "Player" is inside this trigger. The collided
 * flag blocks repeats until the player exits.
 */
using UnityEngine;

public class RoadCreator : MonoBehaviour {

	public bool collided;
	public GameControll gameControll;

	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "Player" && !collided)
		{
			collided = true;
			Globals.createNewRoadNotification = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Player" && collided)
		{
			collided = false;
		}
	}
}
