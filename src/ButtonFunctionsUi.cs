/*
 * Drives the main menu. Awake caches the button Animators, applies the saved music and sound
 * volumes to every listed AudioSource, and fills the store counters from PlayerPrefs, then Start
 * fires each button's entry trigger. Play destroys the placeholder plug, animates the real plug
 * and the Play button, and loads GamePlay half a second later. Exit or Escape quits after one
 * second. The store and tutorial panels open by setting an entry bool and close by switching to
 * the exit bool, and a coroutine hides them once the exit animation has had time to play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonFunctionsUi : MonoBehaviour
{

    #region CachingParts
    Animator plugPlayAnim;
    Animator playButtonAnim;
    Animator optionsButtonAnim;
    Animator creditsButtonAnim;
    Animator exitButtonAnim;
    Animator facebookButtonAnim;
    Animator storeScreenAnim;
    #endregion

    #region ClassReferences

    public GameObject optionsButton;
    public GameObject plugPlay;
    public GameObject dummyPlug;
    public GameObject playButton;
    public GameObject optionsPanel;
    public GameObject creditsButton;
    public GameObject creditsPanel;
    public GameObject exitButton;
    public GameObject facebookButton;
    public GameObject clickSound;
    public GameObject storeScreen;
    public GameObject tutorialPanelObj;

    public Animator tutorialPanelAnim;
    public Text storeAtomsLeft;
    public Text storeRailsLeft;
    public Text storeMagnetLeft;
    public Text storeShieldLeft;
    public Text storeBatteryLeft;
    public AudioSource[] music;
    public AudioSource[] sound;
    #endregion

    #region InitializingParts

    // Use this for initialization
    void Awake()
    {
        facebookButtonAnim = facebookButton.GetComponent<Animator>();
        exitButtonAnim = exitButton.GetComponent<Animator>();
        creditsButtonAnim = creditsButton.GetComponent<Animator>();
        optionsButtonAnim = optionsButton.GetComponent<Animator>();
        storeScreenAnim = storeScreen.GetComponent<Animator>();
        // Writes any pending PlayerPrefs changes to disk before the menu reads from them.
        PlayerPrefs.Save();
        playButtonAnim = playButton.GetComponent<Animator>();
        plugPlayAnim = plugPlay.GetComponent<Animator>();
        // With no saved value the volumes read as full, as HUDScript seeds them on a first run.
        float musicVolume = PlayerPrefs.GetFloat("musicvolume", 1);
        float soundVolume = PlayerPrefs.GetFloat("soundvolume", 1);
        // This runs inside Awake, so the store's Text fields must already be assigned.
        SetPowerUpsCount();
        for (int i = 0; i < music.Length; i++)
        {
            music[i].volume = musicVolume;
        }
        for (int i = 0; i < sound.Length; i++)
        {
            sound[i].volume = soundVolume;
        }
    }

    void Update()
    {
        // Escape takes the same delayed quit path as the Exit button, and each press starts
        // another one-second coroutine.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            WhenExitClicked();
        }
    }

    void Start()
    {
        // The Play button enters through its trigger, and two seconds later DelayToGoToNormal
        // fires Normal on the same Animator.
        CAVSAG.SetVariable(playButtonAnim, "playentry");
        StartCoroutine(DelayToGoToNormal(2f));

        CAVSAG.SetVariable(optionsButtonAnim, "optionsentry");
        CAVSAG.SetVariable(creditsButtonAnim, "creditsentry");
        CAVSAG.SetVariable(exitButtonAnim, "exitentry");
        CAVSAG.SetVariable(facebookButtonAnim, "facebookentry");

    }
    #endregion

    #region Buttons

    public void WhenClickedPlay()
    {
       
        // The placeholder plug is destroyed before the real plug's trigger is set, and the scene
        // load is queued last, 0.5 seconds out, after the click animations have been started.
        DestroyDummyPlug();
        TriggerPlugAnim();
        PlayAnimClicked();
        LoadNextScene();

    }

    public void WhenClickedOptions()
    {
        optionsPanel.SetActive(true);
    }

    public void WhenClickedCredits()
    {
        creditsPanel.SetActive(true);
    }

    public void WhenExitClicked()
    {
       
        StartCoroutine(DelayToExit(1f));
        
    }

    public void Store()
    {
        storeScreen.SetActive(true);
        // StoreExit is cleared here because StoreBack leaves it true, and without the reset both
        // bools would be true when the store reopens.
        storeScreenAnim.SetBool("StoreEntry",true);
        storeScreenAnim.SetBool("StoreExit", false);
        
    }

    public void StoreBack()
    {
        storeScreenAnim.SetBool("StoreEntry", false);
        storeScreenAnim.SetBool("StoreExit", true);
        // The screen stays active for 0.5 seconds so the exit animation can play before it is
        // hidden.
        StartCoroutine(StoreAnimDelay(0.5f));
    }

    IEnumerator StoreAnimDelay(float delayTime)
    {
        // This waits through CoroutineUtil.WaitForRealSeconds rather than WaitForSeconds, which
        // the other delays here use and which scales with Time.timeScale.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
        storeScreen.SetActive(false);
    }

    public void PlayAnimClicked()
    {
        CAVSAG.SetVariable(playButtonAnim,"GoTrigger",true);
    }

    public void LoadNextScene()
    {
        StartCoroutine(DelayToLoad(0.5f));
    }

    void DestroyDummyPlug()
    {
        Destroy(dummyPlug);
    }

    void TriggerPlugAnim()
    {
        CAVSAG.SetVariable(plugPlayAnim, "trigger", true);
    }
    #endregion

    #region Coroutines
    IEnumerator DelayToLoad(float time)
    {
        yield return new WaitForSeconds(time);
        // Loading by name requires GamePlay to be in the build's scene list.
        Application.LoadLevel("GamePlay");
    }

    IEnumerator DelayToGoToNormal(float time)
    {
        yield return new WaitForSeconds(time);
        CAVSAG.SetVariable(playButtonAnim,"Normal");
    }

    IEnumerator DelayToExit(float time)
    {
        yield return new WaitForSeconds(time);
        // Application.Quit does nothing in the Editor, so this only ends a built player.
        Application.Quit();
    }


    #endregion

    #region Store
    public void SetPowerUpsCount()
    {
        // Each count is read fresh from PlayerPrefs on every call, so calling again picks up
        // changed values, and a missing key shows as 0.
        storeAtomsLeft.text = PlayerPrefs.GetInt("Atoms").ToString();

        storeMagnetLeft.text = PlayerPrefs.GetInt("MagnetsLeft").ToString();
        storeRailsLeft.text = PlayerPrefs.GetInt("ElectricRailsLeft").ToString();
        storeShieldLeft.text = PlayerPrefs.GetInt("ShieldsLeft").ToString();
        storeBatteryLeft.text = PlayerPrefs.GetInt("BatteriesLeft").ToString();
    }
    #endregion

    #region TutorialPanel
    public void TutorialAnimEntry()
    {
        tutorialPanelObj.SetActive(true);
        // The object is activated before the bools are set so its Animator can run, and
        // TutorialExit is cleared in case the last close left it true.
        tutorialPanelAnim.SetBool("TutorialEntry",true);
        tutorialPanelAnim.SetBool("TutorialExit",false);
    }

    public void TutorialAnimExit()
    {
        tutorialPanelAnim.SetBool("TutorialEntry", false);
        tutorialPanelAnim.SetBool("TutorialExit", true);
        // The tutorial stays visible for one second of scaled time so its exit animation can play.
        StartCoroutine(TutorialDelay(1f));
    }

    IEnumerator TutorialDelay(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        tutorialPanelObj.SetActive(false);
    }
    
    #endregion
}
