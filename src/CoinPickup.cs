/*
 * Spins a coin, pulls it toward the player while the magnet ability is selected, and collects it
 * on contact with the Player.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{
		public GameControll gameControll;
		public GameObject particle;
	
		void Update ()
		{
				transform.Rotate (Vector3.down * Time.deltaTime * 100);

				// The range check below compares depth only. A coin passes when it lies less than
				// magnetDistance times magnetLevel ahead, and any coin behind the player also
				// passes.
				if (gameControll.selectedAbility == SelectedAbility.MAGNET) {
						//Get the distance between the player and the coin
						if (transform.position.z - gameControll.player.transform.position.z < gameControll.magnetDistance * gameControll.magnetLevel) {
				
								Vector3 targetPosition = Vector3.MoveTowards (transform.position, gameControll.player.transform.position, gameControll.magnetSpeed);
				
								// Only the new x is kept, so the coin slides sideways toward the
								// player's lane by up to magnetSpeed each frame.
								transform.position = new Vector3 (targetPosition.x, transform.position.y, transform.position.z);
						}
				}
		}
	
		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.name == "Player") {
						Debug.Log ("Coin picked up");
						gameControll.coinsPickUp += gameControll.coinsValue;
						gameControll.UpdateCoins ();

						Instantiate (particle, other.transform.position, other.transform.rotation);
			
						gameObject.SetActive (false);
				}
		}
}
