/*
 * Holds the gameplay HUD and the run's economy behind the static hud reference. Each frame in
 * scene 1 it recomputes the score from the character's x position plus kill points, shows the atom
 * count and, past 800 points, tightens the three spawners' timings. Health lives in a UI slider
 * that damage lowers and pickups raise; reaching zero saves the high score and atoms, then after
 * half a second shows the dead screen and freezes time. Power-up stocks and the atom balance
 * persist in PlayerPrefs and are spent by buttons, with atom purchases costing 1000 each.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour
{
    public static HUDScript hud = null;

	public Image sliderImage;
    public Text highScores;
    public ButtonFunction pauseButton;
    private Text score;
    private int atomPowerUps;
    private int atomsBanked;
    private int magnetsRunning;
    public static int finalScore;
    public Slider healthSlider;
    private SpawnScript spawnScript;
    public SpawnScript chargeSpawnScript;
    public SpawnScript enemySpawnScript;
    public Text ifLessAtomsError;
    public Transform characterPos;
    public GameObject terrainSpawner;
    public GameObject healthSliderObj;
    private Text atomCountText;
    public GameObject atomCount;
    public CircleCollider2D magnetRangeCollider;
    public static bool isMagnetOn;
    public float magnetDelayTime = 10f;
    public GameObject magnetSlider;
    public Text magnetsLeft;
    public Text electricRailsLeft;
    public Text shieldsLeft;
    public Text batteriesLeft;
    public Text storeAtomsLeft;
    private CameraFollow cameraFollow;
    public Text internetError;
    public Text videoErrorText;
    public Text ifLessAtomsInStore;
    public ParticleSystem characterParticleSystem;
    public BoxCollider2D characterBoxCollider;
    public CircleCollider2D characterCircleCollider;
    public int scoreMultiplier = 1;
	private int enemyKillPoint = 0;
    public Text deadScreenScore;

    void Awake()
    {
		// Other scripts reach this component through the static hud; an Awake on a second instance
		// would overwrite the reference.
		hud = GetComponent<HUDScript>();

        

        // The slider, score text, spawner and stock labels are wired only when scene index 1 is
        // loaded; Update checks the same index before using them, so in other scenes those fields
        // stay unset.
        if (Application.loadedLevel == 1)
        {
            healthSlider = healthSliderObj.GetComponent<Slider>();
            cameraFollow = CameraFollow.camFollow;

            atomCountText = atomCount.GetComponent<Text>();

            spawnScript = terrainSpawner.GetComponent<SpawnScript>();
            

            score = GetComponent<Text>();
            score.text = "SCORE : 0";


            magnetsLeft.text = PlayerPrefs.GetInt("MagnetsLeft").ToString();
            electricRailsLeft.text = PlayerPrefs.GetInt("ElectricRailsLeft").ToString();
            shieldsLeft.text = PlayerPrefs.GetInt("ShieldsLeft").ToString();
            batteriesLeft.text = PlayerPrefs.GetInt("BatteriesLeft").ToString();
        }
        
        // A missing FirstOpenGame key reads as 0, so this block runs once per install and seeds
        // full music and sound volume plus five of each power-up.
        if (PlayerPrefs.GetInt("FirstOpenGame") == 0)
        {
            PlayerPrefs.SetInt("FirstOpenGame", 1);
            PlayerPrefs.SetFloat("musicvolume", 1);
            PlayerPrefs.SetFloat("soundvolume", 1);

            PlayerPrefs.SetInt("MagnetsLeft", 5);
            PlayerPrefs.SetInt("ElectricRailsLeft", 5);
            PlayerPrefs.SetInt("ShieldsLeft", 5);
            PlayerPrefs.SetInt("BatteriesLeft", 5);
        }


    }
    void Update()
    {

        if (Application.loadedLevel == 1)
        {
            // Distance earns scoreMultiplier points per unit of x, truncated, plus kill points;
            // e.g. x = 250.7 with multiplier 1 and 40 kill points gives 250 + 40 = 290.
            finalScore = enemyKillPoint + (int)(characterPos.position.x * scoreMultiplier);
            score.text = "SCORE : " + finalScore;
		
            atomCountText.text = ": " + atomPowerUps;


            // Spawner timings change once the score reaches 800, even when a kill bonus steps past it.
            if (finalScore >= 800)
            {
                // SpawnScript draws its delays from minTime to maxTime, so past 800 the terrain
                // delay tops out at 3 seconds, charges come every 15 to 20 seconds and enemies
                // within 2.7; the values are reassigned every frame while the score stays there.
                spawnScript.maxTime = 3;
                chargeSpawnScript.minTime = 15;
                chargeSpawnScript.maxTime = 20;
                enemySpawnScript.maxTime = 2.7f;
            }

        }



    }

    public void AtomPowerUp()
    {
        atomPowerUps ++;
    }

    public void EnemyKillScore(int scoreIncrease)
    {
        // Kept separate from finalScore because Update rebuilds the score from scratch each frame;
        // adding kills here makes them part of every later total.
        enemyKillPoint += scoreIncrease;
    }

    public void TakeDamage(float value)
    {
        // The enemy trigger deals 0.5 per contact, so from a value of 1 two contacts bring the
        // slider to 0.
        healthSlider.value -= value;
        // The bar turns red at or below 0.4; GetHealth turns it back green once the value is 0.4
        // or more.
        if (healthSlider.value <= 0.4)
        {
            sliderImage.color = Color.red;
        }
        // The death path hides the character's hitboxes, saves the high score and atoms, and shows
        // the final score before the delayed dead screen.
        if (healthSlider.value == 0)
        {
            characterParticleSystem.Play();
            characterBoxCollider.enabled = false;
            characterCircleCollider.enabled = false;

            SetHighScore();
            SetAtomsCount();

            deadScreenScore.text = finalScore.ToString();


            StartCoroutine(characterDieEffectDelay(0.5f));
        }
    }

    IEnumerator characterDieEffectDelay(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // timeScale is set to 0 only after the wait, because a WaitForSeconds coroutine runs on
        // scaled time and would not finish once time is frozen.
        ButtonFunction.buttonFunction.deadScreen.SetActive(true);
        ButtonFunction.buttonFunction.deadScreenAnim.SetBool("pauseClicked", true);

        ElectricityScript.MakeSound();
        Time.timeScale = 0;
    }

    public void GetHealth()
    {
        // Healing is skipped only when the slider is exactly 1; otherwise
        // PowerUpsScript.healthValue is added, e.g. 0.3 plus 0.2 gives 0.5 and the bar turns
        // green.
        if (healthSlider.value != 1)
        {
            healthSlider.value += PowerUpsScript.healthValue;
        }
        if (healthSlider.value >= 0.4)
        {
            sliderImage.color = Color.green;
        }

    }

    public void SetHighScore()
    {
        // The label shows the saved best whether or not this run beat it.
        if (finalScore > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", finalScore);
            highScores.text = finalScore.ToString();
        }
        else
        {
            highScores.text = (PlayerPrefs.GetInt("HighScore").ToString());
        }
    }

    public void SetAtomsCount()
    {
        // Atoms picked up this run and not banked yet are added to the saved total, so a later
        // call in the same run (after a revive or the store) adds only the newer ones.
        PlayerPrefs.SetInt("Atoms", (PlayerPrefs.GetInt("Atoms") + atomPowerUps - atomsBanked));
        // E.g. 30 atoms collected with none banked adds 30; if 45 are held at the next call, only
        // 15 more are added.
        atomsBanked = atomPowerUps;
        storeAtomsLeft.text = PlayerPrefs.GetInt("Atoms").ToString();
        Debug.Log(PlayerPrefs.GetInt("Atoms"));
    }


    public void WhenAdsNotAvailable()
    {
        StartCoroutine(AdsErrorMessage(2));
    }
    public IEnumerator AdsErrorMessage(float delayTime)
    {
        // The atom error is hidden first so only one error text shows at a time; AtomsErrorMessage
        // does the reverse.
        ifLessAtomsError.enabled = false;
        videoErrorText.enabled = true;
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
        
        videoErrorText.enabled = false;

    }

    public void WhenAtomsReviveClicked()
    {
        // A revive costs 1000 atoms from the saved balance; with fewer, nothing is spent and the
        // error shows for 2 seconds. Otherwise the revive continues in CameraFollow.afterAd.
        if (PlayerPrefs.GetInt("Atoms") < 1000)
        {
            StartCoroutine(AtomsErrorMessage(2));
        }
        else
        {
            PlayerPrefs.SetInt("Atoms", (PlayerPrefs.GetInt("Atoms") - 1000));
            Debug.Log("Atoms Left :- " + PlayerPrefs.GetInt("Atoms"));
            CameraFollow.camFollow.afterAd();
        }
    }
    public void BuyPowerUpsWithAtoms(string powerUp)
    {
        if (PlayerPrefs.GetInt("Atoms") < 1000)
        {
            StartCoroutine(AtomsStoreErrorMessage(3));
        }
        else
        {
            // The atoms are deducted before the name is compared with Magnet, Rails, Shield and
            // Battery, so the caller must pass one of those exact strings.
            PlayerPrefs.SetInt("Atoms", (PlayerPrefs.GetInt("Atoms") - 1000));
            storeAtomsLeft.text = PlayerPrefs.GetInt("Atoms").ToString();
            if (powerUp == "Magnet")
            {
                AdColonySpawn.MagnetIncrease();
            }
            if (powerUp == "Rails")
            {
                AdColonySpawn.RailsIncrease();
            }
            if (powerUp == "Shield")
            {
                AdColonySpawn.ShieldIncrease();
            }
            if (powerUp == "Battery")
            {
                AdColonySpawn.BatteryIncrease();
            }
            


        }
    }

    IEnumerator AtomsErrorMessage(float delayTime)
    {
        videoErrorText.enabled = false;
        ifLessAtomsError.enabled = true;
        // Timing against realtimeSinceStartup instead of WaitForSeconds keeps the countdown
        // running while Time.timeScale is 0, as it is on the dead screen.
        float pauseEndTime = Time.realtimeSinceStartup + delayTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        ifLessAtomsError.enabled = false;


    }

    IEnumerator AtomsStoreErrorMessage(float delayTime)
    {
        ifLessAtomsInStore.enabled = true;
        float pauseEndTime = Time.realtimeSinceStartup + delayTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        ifLessAtomsInStore.enabled = false;


    }

    public void MagnetOn()
    {
        magnetRangeCollider.enabled = true;
        magnetSlider.SetActive(true);
        isMagnetOn = true;
        // Each activation starts its own timer; the magnet goes off when the last one expires.
        StartCoroutine(MagnetDelay());
    }

    IEnumerator MagnetDelay()
    {
        // E.g. a second magnet taken 4 seconds into a 10-second one raises the count to 2; the
        // first timer ends at 10 and drops it to 1, so the magnet stays on until 14.
        magnetsRunning++;
        yield return new WaitForSeconds(magnetDelayTime);
        if (--magnetsRunning > 0)
        {
            yield break;
        }
        magnetRangeCollider.enabled = false;
        magnetSlider.SetActive(false);
        isMagnetOn = false;
    }

    public void ActivateMagnet()
    {
        // Each stock button spends one saved unit only when the count is positive, applies the
        // effect, then refreshes its label from PlayerPrefs.
        if (PlayerPrefs.GetInt("MagnetsLeft") > 0)
        {
            MagnetOn();
            PlayerPrefs.SetInt("MagnetsLeft", (PlayerPrefs.GetInt("MagnetsLeft") - 1));
            magnetsLeft.text = PlayerPrefs.GetInt("MagnetsLeft").ToString();
        }
    }
    public void ActivateRails()
    {
        if (PlayerPrefs.GetInt("ElectricRailsLeft") > 0)
        {
            cameraFollow.CallElectricityAvoid();
            PlayerPrefs.SetInt("ElectricRailsLeft", (PlayerPrefs.GetInt("ElectricRailsLeft") - 1));
            electricRailsLeft.text = PlayerPrefs.GetInt("ElectricRailsLeft").ToString();
        }
    }
    public void ActivateShield()
    {
        if (PlayerPrefs.GetInt("ShieldsLeft") > 0)
        {
            cameraFollow.CallShieldDelay();
            PlayerPrefs.SetInt("ShieldsLeft", (PlayerPrefs.GetInt("ShieldsLeft") - 1));
            shieldsLeft.text = PlayerPrefs.GetInt("ShieldsLeft").ToString();
        }
    }
    public void ActivateBattery()
    {
        if (PlayerPrefs.GetInt("BatteriesLeft") > 0)
        {
            GetHealth();
            PlayerPrefs.SetInt("BatteriesLeft", (PlayerPrefs.GetInt("BatteriesLeft") - 1));
            batteriesLeft.text = PlayerPrefs.GetInt("BatteriesLeft").ToString();
        }
    }

    IEnumerator InternetErrorDelay(float delayTime)
    {
        internetError.enabled = true;
        float pauseEndTime = Time.realtimeSinceStartup + delayTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        internetError.enabled = false;
    }

    public void IncreaseMagnet()
    {
        // When PlayAds returns false, the internet error shows for 2 real-time seconds; none of
        // these Increase methods grants anything itself.
        bool  AdsIsValid = AdColonySpawn.PlayAds("Magnet");
            if (!AdsIsValid)
        {
            StartCoroutine(InternetErrorDelay(2));
        }
    }
    public void IncreaseRails()
    {
        bool AdsIsValid = AdColonySpawn.PlayAds("Rails");
        if (!AdsIsValid)
        {
            StartCoroutine(InternetErrorDelay(2));
        }
    }
    public void IncreaseShield()
    {
        bool AdsIsValid = AdColonySpawn.PlayAds("Shield");
        if (!AdsIsValid)
        {
            StartCoroutine(InternetErrorDelay(2));
        }
    }

    public void IncreaseBattery()
    {
        bool AdsIsValid = AdColonySpawn.PlayAds("Battery");
        if (!AdsIsValid)
        {
            StartCoroutine(InternetErrorDelay(2));
        }
    }
    public void IncreaseAtom()
    {
       bool AdsIsValid = AdColonySpawn.PlayAds("Atom");
        if (!AdsIsValid)
        {
            StartCoroutine(InternetErrorDelay(2));
        }
    }

    public void WhenAtomsBuyClicked(string powerUp)
    {
        // This uses the same 1000-atom check and error as a revive, but it only deducts the atoms
        // and grants nothing here.
        if (PlayerPrefs.GetInt("Atoms") < 1000)
        {
            StartCoroutine(AtomsErrorMessage(2));
        }
        else
        {
            PlayerPrefs.SetInt("Atoms", (PlayerPrefs.GetInt("Atoms") - 1000));
            Debug.Log("Atoms Left :- " + PlayerPrefs.GetInt("Atoms"));
        }
    }
}
