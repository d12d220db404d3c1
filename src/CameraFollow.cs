/*
 * Keeps the camera a fixed distance ahead of the player and runs the timed effects around it: the
 * revive after a rewarded ad, electric rails and the shield. The revive countdown uses real-time
 * waits because the death screen leaves timeScale at 0, while the power-up timers use scaled time.
 * Rail and shield timers are counted so that overlapping pickups don't switch each other off
 * early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CameraFollow : MonoBehaviour {

	public Transform player;
	public GameObject deadScreen;
	public GameObject countDown;
	public GameObject dieElectricity;
	public GameObject electricRailsSliderObj;
	public BoxCollider2D dieElectricityCollider;
	public GameObject shieldObj;
	public GameObject shieldSliderImg;
	public static CameraFollow camFollow;
	Animator deadScreenAnim;
	Text countDownText;
	BoxCollider2D collide;
	int railsRunning;
	int shieldsRunning;
	string[] zoneIDs = new string[]{"YOUR_ADCOLONY_ZONE1_ID","YOUR_ADCOLONY_ZONE2_ID"};
	void Awake()
	{
		camFollow = GetComponent<CameraFollow>();
		collide = dieElectricity.GetComponent<BoxCollider2D>();
		deadScreenAnim = deadScreen.GetComponent<Animator>();
		countDownText = countDown.GetComponent<Text>();
	}
	
	void Update () {
		// The camera sits 6 units ahead of the player on x, at y 0 and z -10, whatever the
		// player's height.
		transform.position = new Vector3(player.position.x + 6,0,-10);
	}

	public void afterAd()
	{
		// Restores colliders and full health before the countdown; timeScale stays 0 until
		// CountDelay ends.
		HUDScript.hud.characterBoxCollider.enabled = true;
		HUDScript.hud.characterCircleCollider.enabled = true;
		HUDScript.hud.healthSlider.value = 1;
		HUDScript.hud.sliderImage.color = Color.green;
		deadScreenAnim.SetBool("pauseClicked",false);
		deadScreenAnim.SetBool("reloadClicked",true);
		countDown.SetActive(true);
		StartCoroutine(CountDelay(0.8f));
	}

	public IEnumerator CountDelay(float animTime)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(animTime));
		deadScreenAnim.SetBool("reloadClicked",false);
		deadScreen.SetActive(false);
		// The player is placed 10 units back at height 2.5, and the camera is snapped to match at
		// once.
		player.position = new Vector3(player.position.x - 10, 2.5f, player.position.z);
		transform.position = new Vector3(player.position.x + 6,0,-10);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "3";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "2";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "1";
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = "GO !";
		// The dieElectricity collider stays on from "GO !" until three real seconds after play
		// resumes; with animTime 0.8 that is about 4.8 s to 8.8 s after afterAd.
		collide.enabled = true;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
		countDownText.text = string.Empty;
		Time.timeScale = 1f;
		deadScreen.SetActive(false);
		countDown.SetActive(false);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
		collide.enabled = false;
	}

	public IEnumerator ElectricityAvoid(float timeLimit)
	{
		// Scaled time, unlike the countdowns, so pausing makes the rails last longer. Overlapping
		// pickups keep them on until the last one's time is up.
		railsRunning++;
		yield return new WaitForSeconds(timeLimit);
		// For example, with a 5 s limit and pickups at 0 s and 3 s, the first timer ends at 5 s
		// with the count at 1 and leaves the rails on. The second ends at 8 s and turns them off.
		if(--railsRunning > 0)
		{
			yield break;
		}
		PowerUpsScript.isElectricRailsOn = false;
		dieElectricityCollider.enabled = false;
		electricRailsSliderObj.SetActive(false);
	}

	public void CallElectricityAvoid()
	{
		electricRailsSliderObj.SetActive(true);
		dieElectricityCollider.enabled = true;
		PowerUpsScript.isElectricRailsOn = true;
		StartCoroutine(ElectricityAvoid(PowerUpsScript.electricityAvoidDelay));
	}

	public IEnumerator ShieldDelay(float timeLimit)
	{
		// StartCoroutine runs these lines before the first yield, so the shield appears in the
		// same frame as CallShieldDelay.
		shieldSliderImg.SetActive(true);
		shieldObj.SetActive(true);
		shieldsRunning++;
		yield return new WaitForSeconds(timeLimit);
		if(--shieldsRunning > 0)
		{
			yield break;
		}
		shieldObj.SetActive(false);
		shieldSliderImg.SetActive(false);
	}

	public void CallShieldDelay()
	{
		StartCoroutine(ShieldDelay(PowerUpsScript.shieldDelay));
	}
}
