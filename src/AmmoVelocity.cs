/*
 * Drives one projectile or shield object according to its tag. "Ammo" flies right, "EnemyAmmo"
 * flies left, and "Shield" neither moves nor expires. Trigger contacts award kill score, remove
 * enemy bullets and damage the player.
 */
using UnityEngine;

public class AmmoVelocity : MonoBehaviour {

	Vector2 ammoDirection;
	public float ammoSpeed = 1000f;
	public ParticleSystem ammoDestroyEffect;
	public AudioSource enemyKillSound;
	float destroyTime = 1f;
	public float playerAmmoDestroyTime = 1f;
	public float enemyAmmoDestroyTime = 0.5f;
	public int enemy2KillPoint = 50;
	public float playerDamagePoint = 0.01f;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Enemy2" || other.tag == "Enemy1")
		{
			if(gameObject.tag == "Ammo" || gameObject.tag == "Shield")
			{
				CharacterControl.charControlller.PlayEnemyDieSound();
				HUDScript.hud.EnemyKillScore(enemy2KillPoint);
				if(other.tag == "Enemy2")
				{
					other.GetComponent<Enemy2AI>().KillEffect();
				}
				else
				{
					other.GetComponent<Enemy1AI>().KillEffect();
				}

				if(gameObject.tag != "Shield")
				{
					ammoDestroyEffect.Play();
					// The 0.1 s delay lets the destroy effect start before the bullet disappears;
					// a Shield is kept so it can keep killing.
					Destroy(gameObject,0.1f);
				}
				
			}

		}

		// Runs whatever this object's tag is, so any object with this script removes enemy bullets
		// it touches.
		if(other.tag == "EnemyAmmo")
		{
			Destroy(other.gameObject);
		}

		if(other.tag == "Player" && gameObject.tag == "EnemyAmmo")
		{
			ammoDestroyEffect.Play();
			other.gameObject.GetComponent<AudioSource>().Play();
			HUDScript.hud.TakeDamage(playerDamagePoint);
			Destroy(gameObject,0.1f);
		}
	}
	void Start () {
	
		if(gameObject.tag == "Ammo")
		{
			destroyTime = playerAmmoDestroyTime;
			ammoDirection = Vector2.right;
		}

		if(gameObject.tag == "EnemyAmmo")
		{
			destroyTime = enemyAmmoDestroyTime;
			ammoDirection = -Vector2.right;
			CharacterControl.charControlller.EnemyShootSound();
		}

		if(gameObject.tag != "Shield")
		{
			// A single AddForce in Start is the only push; with the default 1000 and Vector2.right
			// it is (1000, 0).
			gameObject.rigidbody2D.AddForce(ammoDirection * ammoSpeed);
			Destroy(gameObject,destroyTime);
		}

	}
}
