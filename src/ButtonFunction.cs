/*
 * Handles menu buttons for pause, resume, store, restart and power-up info, switching screens
 * through Animator bools and coroutines. Every delay uses CoroutineUtil.WaitForRealSeconds,
 * because Pause and the death screen set Time.timeScale to 0, which would freeze scaled waits.
 * isPauseState records whether the store was opened from the pause screen, and StoreBack uses it
 * to choose where to return. Resuming runs a countdown before restoring timeScale to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ButtonFunction : MonoBehaviour {

	public GameObject pauseScreen;
	public Animator pauseScreenAnim;
	public GameObject countDown;
	public GameObject deadScreen;
	public GameObject storeScreen;
	Animator storeScreenAnim;
	public Animator deadScreenAnim;
	public Text countDownText;
	public static bool isPausePressed = false;
	public bool isPauseState = false;
	public GameObject atomInfo;
	public GameObject railsInfo;
	public GameObject shieldInfo;
	public GameObject batteryInfo;
	public GameObject magnetInfo;
	public static float timeWhenPaused;
	public static float timeWhenReload;
	public static ButtonFunction buttonFunction;
	CameraFollow cameraFollow;
	string[] zoneIDs = new string[]{"YOUR_ADCOLONY_ZONE1_ID","YOUR_ADCOLONY_ZONE2_ID"};
	void Awake () {
		// Static handle for other scripts. The Animator and Text lookups run only when scene 1 is
		// loaded, the scene ReloadFirst reloads.
		buttonFunction = GetComponent<ButtonFunction>();
		if(Application.loadedLevel == 1)
		{
			cameraFollow = CameraFollow.camFollow;
			pauseScreenAnim = pauseScreen.GetComponent<Animator>();
			storeScreenAnim = storeScreen.GetComponent<Animator>();
			countDownText = countDown.GetComponent<Text>();
			deadScreenAnim = deadScreen.GetComponent<Animator>();
			Time.timeScale = 1f;
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		}
	}

	public void Home(){
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	public void Pause()
	{
		isPauseState = true;
		// Freezing timeScale stops physics and scaled coroutines until CountDelay sets it back to
		// 1.
		Time.timeScale = 0f;
		pauseScreen.SetActive(true);
		pauseScreenAnim.SetBool("pauseClicked",true);
	}

	public void Reload()
	{
		pauseScreenAnim.SetBool("pauseClicked",false);
		pauseScreenAnim.SetBool("reloadClicked",true);
		isPauseState = false;
		countDown.SetActive(true);
		// The 0.8 s wait gives the pause screen's exit animation time to play before the screen is
		// hidden.
		StartCoroutine(CountDelay(0.8f));
	}

	public void Store()
	{
		deadScreenAnim.SetBool("pauseClicked",false);
		deadScreenAnim.SetBool("reloadClicked",true);
		StartCoroutine(DeadScreenExitDelay(0.3f));
	}

	public void StorePause()
	{
		HUDScript.hud.SetAtomsCount();
		HUDScript.hud.SetHighScore();
		pauseScreenAnim.SetBool("pauseClicked",false);
		pauseScreenAnim.SetBool("reloadClicked",true);
		StartCoroutine(PauseExitDelay(0.5f));
	}

	public void StoreBack(string whereToGoNext)
	{
		// Going back from a store opened while paused returns to the pause screen; otherwise only
		// "Dead Screen" does anything.
		if(isPauseState)
		{
			storeScreenAnim.SetBool("StoreEntry",false);
			storeScreenAnim.SetBool("StoreExit",true);
			StartCoroutine(StoreToPauseDelay(0.3f));
		}
		else
		{
			if(whereToGoNext == "Dead Screen")
			{
				storeScreenAnim.SetBool("StoreEntry",false);
				storeScreenAnim.SetBool("StoreExit",true);
				StartCoroutine(StoreAnimDelay(0.3f));
			}
			if(whereToGoNext == "Pause Screen")
			{
			}
		}
	}

	IEnumerator StoreToPauseDelay(float delayTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
		storeScreen.SetActive(false);
		pauseScreen.SetActive(true);
		// Pause sets timeScale to 0 again and replays the pause screen's entry animation.
		Pause();
	}

	IEnumerator PauseExitDelay(float delayTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
		storeScreen.SetActive(true);
		pauseScreenAnim.SetBool("pauseClicked",false);
		storeScreenAnim.SetBool("StoreEntry",true);
		storeScreenAnim.SetBool("StoreExit",false);
		pauseScreen.SetActive(false);
	}

	IEnumerator StoreAnimDelay(float delayTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
		storeScreen.SetActive(false);
		deadScreenAnim.SetBool("pauseClicked",true);
		deadScreenAnim.SetBool("reloadClicked",false);
	}

	IEnumerator DeadScreenExitDelay(float delayTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
		storeScreen.SetActive(true);
		storeScreenAnim.SetBool("StoreEntry",true);
		storeScreenAnim.SetBool("StoreExit",false);
	}
	/// <summary>
	/// Takes animTime plus five real seconds, one per countdown text. For example, 0.8 + 5 = 5.8 s
	/// pass from Reload until timeScale returns to 1, and timeWhenReload records that moment.
	/// </summary>
	public IEnumerator CountDelay(float animTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(animTime));
		pauseScreenAnim.SetBool("reloadClicked",false);
		pauseScreen.SetActive(false);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "3";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "2";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "1";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "GO !";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = string.Empty;
		timeWhenReload = Time.realtimeSinceStartup;
		Time.timeScale = 1f;
		pauseScreen.SetActive(false);
		countDown.SetActive(false);
	}

	public void ReloadFirst()
	{
		if(isPauseState)
		{
			pauseScreenAnim.SetBool("pauseClicked",false);
			pauseScreenAnim.SetBool("reloadClicked",true);
		}
		else
		{
			deadScreenAnim.SetBool("pauseClicked",false);
			deadScreenAnim.SetBool("reloadClicked",true);
		}
		// This parameterless overload reloads scene 1 after one real second, restarting the run
		// rather than resuming it.
		StartCoroutine(CountDelay());
	}
	public IEnumerator CountDelay()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		Application.LoadLevel(1);
	}

	public void ShowInfoAboutPowerUps(string powerUp)
	{
		if(powerUp == "Atom")
		{
			atomInfo.SetActive(true);
		}
		if(powerUp == "Magnet")
		{
			magnetInfo.SetActive(true);
		}
		if(powerUp == "Rails")
		{
			railsInfo.SetActive(true);
		}
		if(powerUp == "Shield")
		{
			shieldInfo.SetActive(true);
		}
		if(powerUp == "Battery")
		{
			batteryInfo.SetActive(true);
		}
		// An unknown name shows nothing but still starts the timer. Each call hides its panel 10
		// real seconds later, so a panel shown twice is hidden 10 s after the first call.
		StartCoroutine(InfoDelay(10,powerUp));
	}

	IEnumerator InfoDelay(float delayTime,string powerUp)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(delayTime));
		if(powerUp == "Atom")
		{
			atomInfo.SetActive(false);
		}
		if(powerUp == "Magnet")
		{
			magnetInfo.SetActive(false);
		}
		if(powerUp == "Rails")
		{
			railsInfo.SetActive(false);
		}
		if(powerUp == "Shield")
		{
			shieldInfo.SetActive(false);
		}
		if(powerUp == "Battery")
		{
			batteryInfo.SetActive(false);
		}
	}
}
