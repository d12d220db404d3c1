/*
 * Checks spending atoms in the store and on revive, the reward videos, and the errors shown when
 * atoms or videos are missing. Ad availability is steered through the ADCOLONY_OFFLINE and
 * ADS_OFFLINE environment variables. Each test clears its variable in finally, so later tests see
 * it unset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Play
{
	[Fact]
	public void BuyingCostsAThousandAtomsOrShowsTheError()
	{
		PlayerPrefs.SetInt("Atoms", 1500);
		Click("MenuManager", "Store");
		// A purchase takes 1000 of the 1500 atoms and adds two rails to the default 5, giving 7.
		Click("HUD", "BuyPowerUpsWithAtoms", "Rails");
		Assert.Equal(500, PlayerPrefs.GetInt("Atoms"));
		Assert.Equal("500", Text("AtomsLeft"));
		Assert.Equal("7", Text("RailsLeft"));
		// 500 atoms are not enough: nothing changes, and the error shows for about 3 s.
		Click("HUD", "BuyPowerUpsWithAtoms", "Rails");
		Assert.Equal(500, PlayerPrefs.GetInt("Atoms"));
		Assert.Equal("7", Text("RailsLeft"));
		Assert.True(Shown("StoreError"));
		Wait(2.9f);
		Assert.True(Shown("StoreError"));
		Wait(0.2f);
		Assert.False(Shown("StoreError"));

		Click("HUD", "WhenAtomsBuyClicked", "Magnet");
		Assert.True(Shown("AtomsError"));
		PlayerPrefs.SetInt("Atoms", 1000);
		// With exactly 1000 atoms, the magnet purchase leaves 0.
		Click("HUD", "WhenAtomsBuyClicked", "Magnet");
		Assert.Equal(0, PlayerPrefs.GetInt("Atoms"));
		Assert.Equal(5, PlayerPrefs.GetInt("MagnetsLeft"));
	}

	[Fact]
	public void AtomsReviveTheHeroOnlyWithAThousand()
	{
		StartRun();
		Die();
		// With 0 atoms, the revive is refused, health stays at 0, and the error hides within 2.1
		// s.
		Click("Score", "WhenAtomsReviveClicked");
		Assert.True(Shown("AtomsError"));
		Assert.Equal(0f, Health);
		Wait(2.1f);
		Assert.False(Shown("AtomsError"));
		PlayerPrefs.SetInt("Atoms", 1200);
		// 1200 less 1000 leaves 200 atoms, and health is full again.
		Click("Score", "WhenAtomsReviveClicked");
		Assert.Equal(200, PlayerPrefs.GetInt("Atoms"));
		Assert.Equal(1f, Health);
	}

	/// <summary>
	/// AdColony first; with AdColony out (ADCOLONY_OFFLINE), Unity Ads' callback grants instead.
	/// </summary>
	[Theory]
	[InlineData(null)]
	[InlineData("1")]
	public void VideoGrantsTwoOfAnItemHoweverOftenTheScenesLoad(string adColonyOffline)
	{
		Environment.SetEnvironmentVariable("ADCOLONY_OFFLINE", adColonyOffline);
		try
		{
			StartRun();
			// Goes back to the menu, so the store is used after the scenes have loaded more than
			// once.
			Click("GameManager", "Home");
			Wait(0.1f);
			Click("MenuManager", "Store");
			// Magnets rise from 5 to 7, and atoms from 0 to 2000.
			Click("HUD", "IncreaseMagnet");
			Assert.Equal(7, PlayerPrefs.GetInt("MagnetsLeft"));
			Assert.Equal("7", Text("MagnetsLeft"));
			Click("HUD", "IncreaseAtom");
			Assert.Equal(2000, PlayerPrefs.GetInt("Atoms"));
			Assert.Equal("2000", Text("AtomsLeft"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("ADCOLONY_OFFLINE", null);
		}
	}

	[Fact]
	public void ReviveVideoBringsTheHeroBackAfterACountDown()
	{
		StartRun();
		Wait(1);
		Die();
		float x = Hero.position.x;
		// Reviving restores health and the green bar at once, then moves the hero 10 back and up
		// to y 2.5 before counting down. The rails floor comes on at GO and goes about 4 s later.
		Click("GameManager", "ShowReviveUnityAds");
		Assert.Equal(1f, Health);
		Assert.Equal(Color.green, Get<Image>("Fill").color);
		Assert.True(Find("Hero").GetComponent<BoxCollider2D>().enabled && Find("Hero").GetComponent<CircleCollider2D>().enabled);
		Wait(0.9f);
		Assert.False(Shown("DeadScreen"));
		Assert.Equal(x - 10, Hero.position.x, 3);
		Assert.Equal(2.5f, Hero.position.y);
		Wait(3.05f);
		Assert.Equal("1", Text("CountDown"));
		Assert.False(Get<BoxCollider2D>("RailsFloor").enabled);
		Wait(1);
		Assert.Equal("GO !", Text("CountDown"));
		Assert.True(Get<BoxCollider2D>("RailsFloor").enabled);
		Assert.Equal(0f, Time.timeScale);
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Wait(2.9f);
		Assert.True(Get<BoxCollider2D>("RailsFloor").enabled);
		Wait(0.2f);
		Assert.False(Get<BoxCollider2D>("RailsFloor").enabled);
	}

	[Fact]
	public void WithoutVideosTheErrorsShowAndNothingIsGranted()
	{
		Environment.SetEnvironmentVariable("ADS_OFFLINE", "1");
		try
		{
			Wait(0.1f);
			// With no videos available, the shield stock stays at 5, and a revive leaves the hero
			// dead.
			Click("HUD", "IncreaseShield");
			Assert.True(Shown("InternetError"));
			Assert.Equal(5, PlayerPrefs.GetInt("ShieldsLeft"));
			Wait(2.1f);
			Assert.False(Shown("InternetError"));

			StartRun();
			Die();
			Click("GameManager", "ShowReviveUnityAds");
			Assert.True(Shown("VideoError"));
			Assert.Equal(0f, Health);
			Wait(2.1f);
			Assert.False(Shown("VideoError"));
			Assert.True(Shown("DeadScreen"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("ADS_OFFLINE", null);
		}
	}
}
