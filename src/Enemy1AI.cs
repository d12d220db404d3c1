/*
 * Drives a ground enemy that charges the player. Each physics step it probes for ground near its
 * feet and casts a 10-unit ray along its facing against the player layers. On a hit it switches
 * the Animator to its run state, plays a growl through CharacterControl and sets its x velocity to
 * -runningSpeed while grounded. Touching the player's trigger costs 0.5 health through HUDScript.
 * KillEffect plays the death particles, disables both colliders and removes the object half a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class Enemy1AI : MonoBehaviour {
    public Transform groundCheck;
    public Transform friendlyCheck;
    public LayerMask whatIsGround;
    public LayerMask whatIsPlayer;
    public LayerMask whoAreFriends;

    private bool grounded = true;
	
    private bool friendly;
							
    public float groundRadius = 0.1f;

    public float walkingSpeed = 10f;
    public float runningSpeed = 5f;

    private Animator anim;

    private Vector2 rayCastDirection;
    private Vector3 flipDirection;

    public GameObject particleOBJ;
    private ParticleSystem dieParticle;

    public static Enemy2AI enemy2Script;

    private BoxCollider2D collider1;
    private CircleCollider2D collider2;

    public GameObject enemyBone;
		
	// Use this for initialization
	void Awake () {
	    dieParticle = particleOBJ.GetComponent<ParticleSystem>();
        collider1 = GetComponent<BoxCollider2D>();
        collider2 = GetComponent<CircleCollider2D>();
        anim = GetComponent<Animator>();
        // The ray starts along negative x, matching the -runningSpeed used in move; flip negates
        // both together so the look and move directions stay on the same side.
        rayCastDirection = new Vector2(-1, 0);
        flipDirection = transform.localScale;
	}
	
	void FixedUpdate () {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround); ;
        friendly = Physics2D.OverlapCircle(friendlyCheck.position, groundRadius, whoAreFriends);

        // Only the player layers are in the mask, so objects on other layers between the enemy and
        // the player do not stop the hit; the growl call repeats on every physics step the hit
        // holds.
        bool rayHit = Physics2D.Raycast(transform.position, rayCastDirection, 10, whatIsPlayer);

        if (rayHit)
        {
            anim.SetBool("runState" ,true);
            CharacterControl.charControlller.EnemyGrowlSound();
            move();
        }
        else {
            anim.SetBool("runState", false);
        }
        
	
	}

    IEnumerator AmmoDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            HUDScript.hud.TakeDamage(0.5f);
        }
    }



    void move()
    {
        if (grounded)
        {
            // Only x is replaced; the current y velocity is kept so gravity still acts. With
            // runningSpeed 5 the enemy moves at -5 units per second on x, and while not grounded
            // its velocity is left as it was.
            rigidbody2D.velocity = new Vector2(-runningSpeed, rigidbody2D.velocity.y);
        }
    }

    void flip()
    {
        rayCastDirection = rayCastDirection * -1;
        flipDirection = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.y);
        transform.localScale = flipDirection;
        // Negating the speed turns move's -runningSpeed around, e.g. 5 becomes -5 so the velocity
        // becomes +5.
        runningSpeed = runningSpeed * -1;
    }

    public void KillEffect()
    {
        if (gameObject != null)
        {
            dieParticle.Play();
            // Both colliders are switched off before the 0.5 second delay, so the dying enemy
            // stops raising trigger contacts while its particles play.
            collider2.enabled = false;
            collider1.enabled = false;
            Destroy(gameObject,0.5f);
            Debug.Log("GotCha");
        }

    }

}
