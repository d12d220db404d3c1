/*
 * Drives a shooting enemy. Each physics step it probes ground and friend layers near its feet and
 * casts a 10-unit ray along its facing for the player. With no hit it patrols, walking while
 * grounded with no friend near and turning round otherwise. With a hit it stops calling move, sets
 * the FireAmmo animation flag and fires two shots, one from each origin. fireState, set in
 * FixedUpdate, and canFire, reset by AmmoDelay, must both be true for FireAmmo to spawn anything.
 */
using UnityEngine;
using System.Collections;

public class Enemy2AI : MonoBehaviour {
    public Transform groundCheck;
    public Transform friendlyCheck;
    public Transform ammoOrigin1;
    public Transform ammoOrigin2;
    public LayerMask whatIsGround;
    public LayerMask whatIsPlayer;
    public LayerMask whoAreFriends;

    private bool grounded = true;
	private bool canFire = true;
    private bool friendly;
    private bool fireState;
							
    public float groundRadius = 0.1f;

    public float walkingSpeed = 10f;
    public float runningSpeed = 5f;

    private Animator anim;

    private Vector2 rayCastDirection;
    private Vector3 flipDirection;

    public GameObject particleOBJ;
    public GameObject currentAmmo;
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
        rayCastDirection = new Vector2(-1, 0);
        flipDirection = transform.localScale;

        // At Awake fireState still holds its default false, so this call spawns nothing; shots
        // only start once FixedUpdate has seen the player.
        FireAmmo();

	}
	
	void FixedUpdate () {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround); ;
        friendly = Physics2D.OverlapCircle(friendlyCheck.position, groundRadius, whoAreFriends);

        bool rayHit = Physics2D.Raycast(transform.position, rayCastDirection, 10,whatIsPlayer);

        if (!rayHit)
        {
            anim.SetBool("FireAmmo", false);
            fireState = false;
            move();
        }
        else {
            anim.SetBool("FireAmmo", true);
            fireState = true;
            FireAmmo();
        }
        
	
	}

    IEnumerator AmmoDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Re-arming only after the wait limits firing to one pair of shots per 0.5 seconds, even
        // though FixedUpdate calls FireAmmo every physics step while the player is in view.
        canFire = true;
    }

    void FireAmmo()
    {
        if (fireState && canFire)
        {
            // Cleared before spawning so further calls inside the same delay window do nothing.
            canFire = false;
            Instantiate(currentAmmo, ammoOrigin1.position, Quaternion.identity);
            Instantiate(currentAmmo, ammoOrigin2.position, Quaternion.identity);
            StartCoroutine(AmmoDelay(0.5f));
        }
    }



    void move()
    {
        // The enemy turns when the ground probe finds nothing or the friend probe overlaps the
        // friend layers; because flip also reverses the ray, the next step looks the other way.
        if (grounded && !friendly)
        {
            rigidbody2D.velocity = new Vector2(-runningSpeed, rigidbody2D.velocity.y);
        }
        else
        {
            flip();
        }
    }

    void flip()
    {
        rayCastDirection = rayCastDirection * -1;
        flipDirection = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.y);
        transform.localScale = flipDirection;
        // runningSpeed and rayCastDirection change sign together, so the enemy walks in the
        // direction it looks.
        runningSpeed = runningSpeed * -1;
    }

    public void KillEffect()
    {
        if (gameObject != null)
        {
            dieParticle.Play();
            collider2.enabled = false;
            collider1.enabled = false;
            // The 0.5 second delay leaves time for the death particles; ParticleDelay performs the
            // same removal as a coroutine with a caller-chosen wait.
            Destroy(gameObject,0.5f);

        }
        
    }

    public IEnumerator ParticleDelay(float particleFinish)
    {
        yield return new WaitForSeconds(particleFinish);
        Destroy(gameObject);
    }
}
