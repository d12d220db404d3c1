/*
 * Runs the player's movement: a constant run speed set in FixedUpdate, a two-step jump, firing and
 * enemy sound effects. The Animator's "Speed" integer doubles as jump state. Jump sets it to 50,
 * delay1 clears it to 0, and FixedUpdate only forces run speed and restores jumps while it is 0.
 */
using UnityEngine;
using System.Collections;

public class CharacterControl : MonoBehaviour {

	Animator anim;
	int speed;
	bool grounded;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	bool doubleJump = false;
	public GameObject currentAmmo;
	public Transform ammoInstantiatePos;
	public AudioSource shootEffect;
	public AudioSource enemyDeadSound;
	public AudioSource enemyShootSound;
	public AudioSource enemyGrowlSound;
	public float walkingSpeed = 10f;
	public float runningSpeed = 10f;
	public float groundRadius = 0.2f;
	public float jumpforce = 700f;
	public float doubleJumpForce = 500f;
	public float reverseForce = 100f;
	bool singleJump = true;
	public float ammoSpeed = 10f;
	public static CharacterControl charControlller;
	void Awake()
	{
		charControlller = GetComponent<CharacterControl>();
		anim = GetComponent<Animator>();
	}
	void FixedUpdate () {
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool("ground", grounded);
		if(grounded && anim.GetInteger("Speed") == 0)
		{
			// Touching the ground restores the first jump, but not while a jump is still leaving it.
			doubleJump = false;
			singleJump = true;
		}
			speed = anim.GetInteger("Speed");
		if(speed == 0)
		{
			// Overwrites horizontal velocity each physics step but keeps the vertical one, so
			// jumps still carry through.
			rigidbody2D.velocity = new Vector2(runningSpeed,rigidbody2D.velocity.y);
		}
	}

	void OnCollisionEnter2d(Collision2D other)
	{
	}

	public void Jump()
	{
		// The first press uses the full jumpforce and the second uses half, e.g. 700 then 350.
		// After that, neither branch matches until FixedUpdate sees the ground with Speed at 0.
		if(singleJump && !doubleJump)
		{
			anim.SetInteger("Speed",50);
			rigidbody2D.AddForce(new Vector2(0,jumpforce));
			// Speed stays at 50 for 0.1 s after the first jump, and for at least one frame after
			// the second.
			StartCoroutine(delay1(0.1f));
			doubleJump = true;
			singleJump = false;
		}
		else if(doubleJump && !singleJump)
		{
			anim.SetInteger("Speed",50);
			rigidbody2D.AddForce(new Vector2(0,jumpforce/2));
			StartCoroutine(delay1(0.0f));
			doubleJump = false;
			singleJump = false;
		}
	}

	public void FireAmmo()
	{
		Instantiate(currentAmmo,ammoInstantiatePos.position,Quaternion.identity);
		shootEffect.Play();
		// Firing passes 0.025 to the same TakeDamage that enemy bullets use, against their default
		// of 0.01.
		HUDScript.hud.TakeDamage(0.025f);
	}

	public void PlayEnemyDieSound()
	{
		enemyDeadSound.Play();
	}

	public void EnemyShootSound()
	{
		enemyShootSound.Play();
	}

	public void EnemyGrowlSound()
	{
		enemyGrowlSound.Play();
	}
	IEnumerator delay1(float time)
	{
		yield return new WaitForSeconds(time);
		anim.SetInteger("Speed",0);
	}
	IEnumerator delay2(float time)
	{
		yield return new WaitForSeconds(time);
		anim.SetBool("RunFire",false);
	}
}
