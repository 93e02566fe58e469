/*
 * Handles the player hitting a building side-on. OnTriggerEnter only flags the hit, and LateUpdate
 * applies it once. The player is pushed sideways, city health is reduced, the combo is cleared,
 * and the player becomes invincible on its no-collision layer for damageCooldown. The same
 * cooldown goes to the paired collider and to NearMiss, so neither counts right after a hit. At
 * zero health the selected powerup's controller is shut down and the player crashes.
 */
using UnityEngine;

public class PlayerSideCollider : MonoBehaviour {

	public GameControll gameControll;
	public InvisibleControll invisible;
	public PlayerSideCollider otherCollider;

	public NearMiss nearMiss;
	public float damageCooldown;
	public float bounceForce;
	private float timer;
	private bool collided;

	public bool leftCollider;

	private Player player;


	void Start () {
	
		player = gameControll.player;

	}


	void OnTriggerEnter(Collider collision)
	{
		// Only records the hit; timer blocks new hits during the cooldown left by either side.
		if (!gameControll.player.boost && !gameControll.player.Invinicible && !gameControll.player.dead && collision.gameObject.name == "Building" && timer <= 0) {
						collided = true;
				}

	}
	
	// Update is called once per frame
	void Update () {

		if (timer > 0) {
						timer -= Time.deltaTime;
				}
		this.gameObject.layer = player.gameObject.layer;

	}

	void LateUpdate()
	{
		if (collided) {
			collided = false;
			// Checked again because state can change after the trigger fired. If both sides
			// flagged in one frame, the first LateUpdate sets Invinicible, so the second one
			// skips.
			if (!gameControll.player.boost && !gameControll.player.Invinicible && !gameControll.player.dead) {
				player.sideHit = true;
				if(leftCollider == true)
				{

					// The left collider pushes toward negative x and the right one toward positive
					// x; the y and z velocity are kept.
					gameControll.player.rigidbody.velocity = new Vector3(-bounceForce, gameControll.player.rigidbody.velocity.y, gameControll.player.rigidbody.velocity.z);
				}
				else{

					gameControll.player.rigidbody.velocity = new Vector3(bounceForce, gameControll.player.rigidbody.velocity.y, gameControll.player.rigidbody.velocity.z);
				}

				if (gameControll.selectedAbility == SelectedAbility.DECREASE_DAMAGE) {
					
					gameControll.cityCurrentHealth -= gameControll.cityPlayerReducedDamage;
				}
				else{
					gameControll.cityCurrentHealth -= gameControll.cityPlayerDamage;
				}
					// The bar shows the remaining fraction, for example 80 of 100 health gives
					// 0.8.
					gameControll.damageBar.value = gameControll.cityCurrentHealth / gameControll.cityMaxHealth;
					// Starts the cooldown on both sides and on NearMiss, so one wall contact costs
					// health only once.
					otherCollider.timer = damageCooldown;
					timer = damageCooldown;
					nearMiss.timer = damageCooldown;
					gameControll.combo = 0;
					gameControll.player.Invinicible = true;
					gameControll.player.InvincibleTimer = damageCooldown;
					gameControll.player.gameObject.layer = gameControll.player.noCollisionLayer;
				if(gameControll.cityCurrentHealth <= 0)
				{
					gameControll.player.crashSound.Play();
					// For the selected powerup, the controller is stopped and both its buttons are
					// hidden before the crash.
					if(gameControll.selectedPowerup == SelectedPowerup.SLOWMO)
					{
						
						SlowMoControll slowmo = FindObjectOfType<SlowMoControll>();
						slowmo.Deactivate();
						slowmo.leftButton.SetActive(false);
						slowmo.rightButton.SetActive(false);
						
						
					}
					
					
					
					if(gameControll.selectedPowerup == SelectedPowerup.INVISIBLE)
					{
						InvisibleControll invisible = FindObjectOfType<InvisibleControll>();
						invisible.Deactivate();
						invisible.leftButton.SetActive(false);
						invisible.rightButton.SetActive(false);
					}
					
					if(gameControll.selectedPowerup == SelectedPowerup.XRAY)
					{
						XrayController xray = FindObjectOfType<XrayController>();
						xray.Deactivate();	
						xray.leftButton.SetActive(false);
						xray.rightButton.SetActive(false);
					}
					if(gameControll.selectedPowerup == SelectedPowerup.AIR_BREAKS)
					{
						AirBreakController Air = FindObjectOfType<AirBreakController>();
						Air.Deactivate();	
						Air.leftButton.SetActive(false);
						Air.rightButton.SetActive(false);
					}
					
					gameControll.player.xray = false;
					gameControll.player.Crash();
				}
			}
		}
	}
}
