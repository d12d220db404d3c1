/*
 * Covers the pause, reload, home and store flows of a running game, the power-up info panel, and a
 * narrower screen. Most steps happen while Time.timeScale is 0, so timings here are real seconds
 * of engine stepping. Each deadline is checked just before and just after it.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
	public ScreenTests()
	{
		StartRun();
	}

	[Fact]
	public void PauseStopsTimeAndResumeCountsDownInRealSeconds()
	{
		Click("GameManager", "Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PauseScreen"));
		float x = Hero.position.x;
		// Resume first hides the pause screen, which is gone by 0.95 s. It then counts 3, 2, 1, GO
		// ! at one per second, with time still frozen and the hero still.
		Click("GameManager", "Reload");
		Wait(0.95f);
		Assert.False(Shown("PauseScreen"));
		foreach (string count in new[] { "3", "2", "1", "GO !" })
		{
			Wait(1);
			Assert.Equal(count, Text("CountDown"));
			Assert.Equal(0f, Time.timeScale);
		}
		Assert.Equal(x, Hero.position.x);
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("CountDown"));
	}

	[Fact]
	public void ReloadFirstRestartsTheRunAndHomeLoadsTheMenu()
	{
		Wait(1);
		GameObject hero = Find("Hero");
		Click("GameManager", "Pause");
		Click("GameManager", "ReloadFirst");
		// The old hero goes between 0.9 s and 1.1 s; the new one starts below x 1 with time
		// running.
		Wait(0.9f);
		Assert.True(hero);
		Wait(0.2f);
		Assert.False(hero);
		Assert.True(Hero.position.x < 1);
		Assert.Equal(1f, Time.timeScale);

		Click("GameManager", "Pause");
		Click("GameManager", "Home");
		Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StoreOpensFromTheDeadScreenAndGoesBackToIt()
	{
		Die();
		Click("GameManager", "Store");
		Wait(0.4f);
		Assert.True(Shown("StoreScreen"));
		Assert.True(Get<Animator>("StoreScreen").GetBool("StoreEntry"));
		// The argument names the screen to return to after the store.
		Click("GameManager", "StoreBack", "Dead Screen");
		Wait(0.4f);
		Assert.False(Shown("StoreScreen"));
		Assert.True(Shown("DeadScreen") && Get<Animator>("DeadScreen").GetBool("pauseClicked"));
	}

	[Fact]
	public void StoreFromPauseSavesAndGoesBackPaused()
	{
		Spawn("AtomSpawner", 0, 2, -2.6f);
		Wait(1);
		Click("GameManager", "Pause");
		Click("GameManager", "StorePause");
		// Opening the store from pause banks the 5 atoms and the score at once.
		Assert.Equal(5, PlayerPrefs.GetInt("Atoms"));
		Assert.Equal(HUDScript.finalScore, PlayerPrefs.GetInt("HighScore"));
		Wait(0.6f);
		Assert.True(Shown("StoreScreen"));
		Assert.False(Shown("PauseScreen"));
		// Even with "Dead Screen" passed, a store opened from pause returns to the pause screen
		// with time still frozen.
		Click("GameManager", "StoreBack", "Dead Screen");
		Wait(0.4f);
		Assert.False(Shown("StoreScreen"));
		Assert.True(Shown("PauseScreen"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PowerUpInfoShowsForTenRealSeconds()
	{
		Click("GameManager", "Pause");
		Click("GameManager", "ShowInfoAboutPowerUps", "Rails");
		Assert.True(Shown("RailsInfo"));
		// The info stays up for 10 s even though time is paused.
		Wait(9.9f);
		Assert.True(Shown("RailsInfo"));
		Wait(0.2f);
		Assert.False(Shown("RailsInfo"));
	}
}

public class ResolutionTests : Play
{
	/// <summary>
	/// A screen 1440 wide, against the default of 1920.
	/// </summary>
	public ResolutionTests() : base(1440)
	{
	}

	[Fact]
	public void ButtonsScaleAndKeepTheirOffsetFromTheCameraInProportion()
	{
		StartRun();
		Transform buttons = Find("PowerUpButtons").transform;
		// 1440 / 1920 gives a scale of 0.75 across; the height scale is unchanged.
		Assert.Equal(0.75f, buttons.localScale.x);
		Assert.Equal(1f, buttons.localScale.y);
		Assert.Equal(7.5f, buttons.position.x, 3);
	}
}
