/*
 * Grants in-game rewards for watching video ads, trying AdColony first and falling back to Unity
 * Ads. PlayAds stores the requested reward name in a static field before showing anything. It does
 * this because the AdColony completion callback carries only a finished flag. DistributePowerUps
 * then matches either its argument or that stored name. Rewards are saved in PlayerPrefs and
 * copied to HUDScript text fields, and a revive hands control to CameraFollow.afterAd. Start must
 * run first so that AdColony has its callback and Unity Ads is initialized.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class AdColonySpawn : MonoBehaviour {

	static System.Action<ShowResult> ay;
	static string ANDROID_APP_ID = "YOUR_ADCOLONY_APP_ID"; 
	static string ANDROID_ZONE2_ID = "YOUR_ADCOLONY_ZONE2_ID"; 
	static string ANDROID_ZONE1_ID = "YOUR_ADCOLONY_ZONE1_ID"; 
	static string ANDROID_ZONE3_ID = "YOUR_ADCOLONY_ZONE3_ID"; 
	static string VUNGLE_APP_ID = "YOUR_VUNGLE_APP_ID";
	static string UNITY_ADS_APP_ID = "YOUR_UNITY_ADS_GAME_ID"; 
	/// <summary>
	/// Name of the reward asked for by the latest PlayAds call; it is read when the AdColony
	/// callback fires with no name of its own.
	/// </summary>
	static string whichPowerUp = string.Empty;

	void Start () 
	{
		AdColony.Configure("1.0",ANDROID_APP_ID,ANDROID_ZONE3_ID);
		AdColony.OnVideoFinished = OnAdColonyFinished;
		if(Advertisement.isSupported){
			Advertisement.allowPrecache = true;	
			Advertisement.Initialize (UNITY_ADS_APP_ID,false);
		}
		else{
			Debug.Log("Platform not supported");
		}
	}

	public static void DistributePowerUps(string powerUp)
	{
		// Each check is a separate if, so a match on either the argument or the stored name grants
		// that reward.
		if(powerUp == "Revive" || whichPowerUp == "Revive")
		{
			CameraFollow.camFollow.afterAd();
		}

		if(powerUp == "Magnet" || whichPowerUp == "Magnet")
		{
			MagnetIncrease();
		}

		if(powerUp == "Rails" || whichPowerUp == "Rails")
		{
			RailsIncrease();
		}

		if(powerUp == "Shield" || whichPowerUp == "Shield")
		{
			ShieldIncrease();
		}

		if(powerUp == "Battery" || whichPowerUp == "Battery")
		{
			BatteryIncrease();
		}

		if(powerUp == "Atom" || whichPowerUp == "Atom")
		{
			AtomIncrease();
		}
	}

	public static void ShowAdColonyAds()
	{
		AdColony.ShowVideoAd(ANDROID_ZONE3_ID);
	}

	public static void ShowUnityAds(string powerUp)
	{	
		if(Advertisement.IsReady()) {
			ShowOptions options = new ShowOptions();

			options.pause = true;
			options.resultCallback = (result) => {
				// Only a fully watched video grants the reward, as with AdColony.
				if(result == ShowResult.Finished){
					DistributePowerUps(powerUp);
				}
			};
			Advertisement.Show(null,options);
		}
		else
		{
			HUDScript.hud.WhenAdsNotAvailable();
		}
	}

	/// <summary>
	/// Instance method that revives directly and leaves whichPowerUp untouched.
	/// </summary>
	public void ShowReviveUnityAds()
	{	
		if(Advertisement.IsReady()) {
			ShowOptions options = new ShowOptions();
			
			options.pause = true;
			options.resultCallback = (result) => {
				if(result == ShowResult.Finished){
					CameraFollow.camFollow.afterAd();
				}
			};
			Advertisement.Show(null,options);
		}
		else
		{
			HUDScript.hud.WhenAdsNotAvailable();
		}
	}

	public static void OnAdColonyFinished (bool isFinished)
	{
		if(isFinished){
			// AdColony reports no reward name, so the empty argument makes DistributePowerUps rely
			// on whichPowerUp alone.
			DistributePowerUps(string.Empty);
		}
	}

	public static bool PlayAds(string powerUp)
	{
		whichPowerUp = powerUp;
		// Only zone 3 is checked and shown. When neither network has an ad ready, it returns false
		// without showing anything and leaves the caller to react.
		if(AdColony.IsVideoAvailable(ANDROID_ZONE3_ID))
		{
			ShowAdColonyAds();
			return true;
		}
		else if(Advertisement.IsReady())
		{
			ShowUnityAds(powerUp);
			return true;
		}
		return false;
	}

	public static void MagnetIncrease()
	{
		// GetInt returns 0 for an unsaved key, so the first grant stores 2; the HUD text is then
		// read back from the saved value.
		PlayerPrefs.SetInt("MagnetsLeft",PlayerPrefs.GetInt("MagnetsLeft") + 2);
		HUDScript.hud.magnetsLeft.text = PlayerPrefs.GetInt("MagnetsLeft").ToString();
	}

	public static void RailsIncrease()
	{
		PlayerPrefs.SetInt("ElectricRailsLeft",PlayerPrefs.GetInt("ElectricRailsLeft") + 2);
		HUDScript.hud.electricRailsLeft.text = PlayerPrefs.GetInt("ElectricRailsLeft").ToString();
	}

	public static void ShieldIncrease()
	{
		PlayerPrefs.SetInt("ShieldsLeft",PlayerPrefs.GetInt("ShieldsLeft") + 2);
		HUDScript.hud.shieldsLeft.text = PlayerPrefs.GetInt("ShieldsLeft").ToString();
	}

	public static void BatteryIncrease()
	{
		PlayerPrefs.SetInt("BatteriesLeft",PlayerPrefs.GetInt("BatteriesLeft") + 2);
		HUDScript.hud.batteriesLeft.text = PlayerPrefs.GetInt("BatteriesLeft").ToString();
	}

	public static void AtomIncrease()
	{
		// Atoms grow by 2000 per ad, e.g. 350 saved becomes 2350.
		PlayerPrefs.SetInt("Atoms",PlayerPrefs.GetInt("Atoms") + 2000);
		HUDScript.hud.storeAtomsLeft.text = PlayerPrefs.GetInt("Atoms").ToString();
	}

}
