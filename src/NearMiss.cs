/*
 * Scores near misses. A collider named "Building" leaving this trigger adds to the combo when
 * player2 is boosting, the player is not boosting, invincible or dead, and the cooldown has run
 * out. It also pays coins and restarts the combo window. Update counts down both timers and clears
 * the combo when the window lapses.
 */
using UnityEngine;

public class NearMiss : MonoBehaviour {

	public GameControll gameControll;
	public AccelerometerControl player2;

	public float cooldown;

	public float timer;

	private float duration;

	private Player player;
	// Use this for initialization
	void Start () {

		player = gameControll.player;
	
	}
	
	void OnTriggerExit(Collider collision)
	{
		// PlayerSideCollider also sets timer after a side hit, so a near miss cannot score
		// straight after a crash into a wall.
		if (!gameControll.player.boost && !gameControll.player.Invinicible && !gameControll.player.dead && player2.boost && collision.gameObject.name == "Building" && timer <= 0f) {
						gameControll.combo++;
						timer = cooldown;
						duration = gameControll.comboDuration;
			player.swoosh.Play();
			gameControll.ComboLabel.text = "Combo: x" + gameControll.combo.ToString ();

			if(gameControll.combo > 0)
			{
				if(gameControll.combo > 1)
				{
					// For example, comboValue 3 and combo 4 add 3*4+5 = 17 coins; the first near
					// miss of a combo adds a flat 10.
					gameControll.coinsPickUp += (gameControll.comboValue * gameControll.combo) + 5;
				}
				else
				{
					
					gameControll.coinsPickUp += 10;
				}

				gameControll.UpdateCoins();
			}
				
		}
	}

	// Update is called once per frame
	void Update () {

		if (!gameControll.player.dead) {
						if (timer > 0f) {

								timer -= Time.deltaTime;

						}

						// The combo resets once comboDuration passes with no new near miss; this
						// reset repeats every frame until the next one.
						if (duration > 0f) {

								duration -= Time.deltaTime;

						} else {

								gameControll.combo = 0;
								gameControll.ComboLabel.text = "Combo: 0";

						}
				}
		// Copies the player's layer each frame, so this trigger follows the player's no-collision
		// state.
		this.gameObject.layer = player.gameObject.layer;
	}
}
