/*
 * Handles one pickup. When the player's trigger touches it, show branches on the pickup's own tag:
 * it adds an atom, heals, calls CameraFollow's electricity-avoid or shield routine, or turns on
 * the magnet, plays the collect sound at the saved sound volume, and destroys the pickup. Entering
 * the magnet's range collider marks an atom as attracted, and while HUDScript.isMagnetOn is true,
 * FixedUpdate moves it toward the player. The static fields hold shared tuning, such as the health
 * per charge that HUDScript reads.
 */
using UnityEngine;

public class PowerUpsScript : MonoBehaviour {
    public static float delayMagnet = 5f;
    public static float electricityAvoidDelay = 10f;
    public static float shieldDelay = 10f;
    public static float healthValue = 0.2f;
    private HUDScript hudS;
    private CameraFollow cameraFollow;
    public static bool isElectricRailsOn;

    private Transform targetPlayer;
    private bool isMagnetArea;
    public static float pauseTime;
    public float attractionSpeed = 20;
    public float speed = 20;
    public AudioSource coinCollect;

    private float soundVolume;

    // Use this for initialization
    void Start()
    {
        cameraFollow = CameraFollow.camFollow;
        targetPlayer = cameraFollow.player;
        hudS = HUDScript.hud;
        // The volume is read once at Start, so a change made after the pickup spawns does not
        // reach its sound.
        soundVolume = PlayerPrefs.GetFloat("soundvolume");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            show();
        }
        if (other.tag == "MagnetCircleCol")
        {
            // Once set, attraction in FixedUpdate depends only on the pickup being an atom and on
            // HUDScript.isMagnetOn.
            isMagnetArea = true;
        }
    }

    void show()
    {
        if (gameObject.tag == "PowerUpAtom")
        {
            hudS.AtomPowerUp();
            coinCollect.volume = soundVolume;
            coinCollect.Play();
        }
        if (gameObject.tag == "Charge")
        {
            hudS.GetHealth();
            coinCollect.volume = soundVolume;
            coinCollect.Play();
        }
        if (gameObject.tag == "AvoidRails")
        {
            cameraFollow.CallElectricityAvoid();
            coinCollect.volume = soundVolume;
            coinCollect.Play();
        }
        if (gameObject.tag == "ShieldPowerUp")
        {
            coinCollect.volume = soundVolume;
            coinCollect.Play();
            cameraFollow.CallShieldDelay();
        }
        if (gameObject.tag == "Magnet")
        {
            coinCollect.volume = soundVolume;
            coinCollect.Play();
            hudS.MagnetOn();
        }
        // Every tag, including ones matched by no branch, ends in destruction, so a pickup is
        // collected at most once.
        Destroy(gameObject);

    }

    void AvoidRails()
    {

    }

    void FixedUpdate()
    {
        if (HUDScript.isMagnetOn && gameObject.tag == "PowerUpAtom" && isMagnetArea)
        {
            // MoveTowards never overshoots; e.g. with speed 20 and a 0.02 second fixed step the
            // atom moves at most 0.4 units per step and stops on the player's position.
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, targetPlayer.position, step);
        }
    }
}
