/*
 * Drives a started run through the HUD. It covers damage and the health bar's colour, death and
 * what death saves, banking atoms across a revive, a fall into the rails, pickups, and the
 * power-up buttons. Each test starts from the state the Play base sets up, plus the run this
 * constructor starts. Results are read back through the shown objects and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Play
{
	public HudTests()
	{
		StartRun();
	}

	/// <summary>
	/// Colour of the health bar's fill image.
	/// </summary>
	static Color Bar
	{
		get { return Get<Image>("Fill").color; }
	}

	[Fact]
	public void HealthTurnsRedAtPointFourAndGreenWhenHealed()
	{
		// From full health, 0.5 leaves 0.5, which is still green; another 0.11 leaves 0.39, below
		// 0.4, so the bar turns red.
		HUDScript.hud.TakeDamage(0.5f);
		Assert.Equal(Color.green, Bar);
		HUDScript.hud.TakeDamage(0.11f);
		Assert.Equal(Color.red, Bar);
		// A charge placed 2 ahead on the hero's path is picked up within 0.3 s; health rising from
		// 0.39 to 0.59 means it restores 0.2, and the bar turns green again.
		Spawn("ChargeSpawner", 0, 2, -2.6f);
		Wait(0.3f);
		Assert.Equal(0.59f, Health, 3);
		Assert.Equal(Color.green, Bar);
	}

	[Fact]
	public void HealthAtZeroShowsTheDeadScreenAndSaves()
	{
		// With 100 atoms already saved, the 5 collected this run are added on death, giving 105.
		PlayerPrefs.SetInt("Atoms", 100);
		Spawn("AtomSpawner", 0, 2, -2.6f);
		Wait(1);
		Assert.Equal(": 5", Text("AtomCount"));
		// A hit of 0.9 leaves the hero alive with its colliders on; the next 0.2 takes health past
		// zero.
		HUDScript.hud.TakeDamage(0.9f);
		Assert.True(Find("Hero").GetComponent<BoxCollider2D>().enabled);
		HUDScript.hud.TakeDamage(0.2f);
		Assert.True(Get<ParticleSystem>("HeroParticles").isPlaying);
		Assert.False(Find("Hero").GetComponent<BoxCollider2D>().enabled || Find("Hero").GetComponent<CircleCollider2D>().enabled);
		// Strips the "SCORE : " prefix; PlayerPrefs were emptied, so the run's score becomes the
		// high score.
		string score = Text("Score").Substring("SCORE : ".Length);
		Assert.Equal(int.Parse(score), PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(105, PlayerPrefs.GetInt("Atoms"));
		// The dead screen appears only after a delay, somewhere between the death and 0.5 s later.
		Assert.False(Shown("DeadScreen"));
		Wait(0.5f);
		Assert.Equal(score, Text("DeadScore"));
		Assert.True(Get<AudioSource>("ElectricRails").isPlaying);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ADeathAfterAReviveBanksOnlyTheNewAtoms()
	{
		// Keeps the atom prefab while the spawner itself produces nothing, so only rows placed
		// here count.
		GameObject atoms = StopSpawner("AtomSpawner")[0];
		Spawn(atoms, 2, -2.6f);
		Wait(1);
		Die();
		// The first death banks the 5 atoms collected.
		Assert.Equal(5, PlayerPrefs.GetInt("Atoms"));
		Click("GameManager", "ShowReviveUnityAds");
		// Long enough for the revive countdown to finish and time to run again.
		Wait(7);
		Spawn(atoms, 2, Hero.position.y);
		Wait(1);
		Die();
		// The run's count reaches 10, yet the saved total is 10, not 5 + 10: only the 5 gathered
		// since the revive are added.
		Assert.Equal(": 10", Text("AtomCount"));
		Assert.Equal(10, PlayerPrefs.GetInt("Atoms"));
	}

	[Fact]
	public void FallingIntoTheRailsEndsTheRunAndKeepsAHigherHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 5000);
		// Up to 600 steps of 0.1 s (60 s) with no input, stopping once the death freezes time.
		for (int i = 0; i < 600 && Time.timeScale > 0; i++)
		{
			Wait(0.1f);
		}
		Assert.True(Hero.position.y < -4);
		Assert.True(Shown("DeadScreen"));
		// The rails read the score of the frame before the fall's last step.
		Assert.InRange(int.Parse(Text("DeadScore")), HUDScript.finalScore - 1, HUDScript.finalScore);
		// The saved 5000 outranks the run's score, so it is both shown and kept.
		Assert.Equal("5000", Text("HighScore"));
		Assert.Equal(5000, PlayerPrefs.GetInt("HighScore"));
		Assert.True(Get<AudioSource>("ElectricRails").isPlaying);
		Assert.True(Get<Animator>("DeadScreen").GetBool("pauseClicked"));
	}

	[Fact]
	public void PickupsGiveTheirPowerUpsAtTheSavedSoundVolume()
	{
		PlayerPrefs.SetFloat("soundvolume", 0.3f);
		GameObject rails = Spawn("PowerUpSpawner", 0, 2, -2.6f);
		AudioSource sound = rails.GetComponent<AudioSource>();
		Wait(0.3f);
		// The pickup is destroyed on contact, and its sound plays at the saved 0.3 volume.
		Assert.False(rails);
		Assert.True(sound.isPlaying);
		Assert.Equal(0.3f, sound.volume);
		Assert.True(Get<BoxCollider2D>("RailsFloor").enabled && Shown("RailsSlider"));

		Spawn("PowerUpSpawner", 1, 2, -2.6f);
		Wait(0.3f);
		Assert.True(Shown("Shield") && Shown("ShieldSlider"));

		Spawn("PowerUpSpawner", 2, 2, -2.6f);
		Wait(0.3f);
		Assert.True(Get<CircleCollider2D>("MagnetCircle").enabled && Shown("MagnetSlider"));
		// Atoms placed at y 2, well above the running hero, are still collected while the magnet
		// is on.
		Spawn("AtomSpawner", 0, 1, 2);
		Wait(1);
		Assert.Equal(": 5", Text("AtomCount"));
	}

	[Fact]
	public void HudButtonsUseTheSavedStockForTenSecondsAndDoNothingWithoutIt()
	{
		// No pickup comes in this run, so none keeps a power-up on for longer.
		StopSpawner("PowerUpSpawner");
		HUDScript.hud.TakeDamage(0.5f);
		Click("Score", "ActivateBattery");
		// Health of 0.5 plus the battery's 0.2 gives 0.7, and the stock drops from the default 5
		// to 4.
		Assert.Equal(0.7f, Health, 3);
		Assert.Equal("4", Text("BatteriesLeft"));
		Click("Score", "ActivateRails");
		Click("Score", "ActivateShield");
		Click("Score", "ActivateMagnet");
		Assert.Equal("4", Text("MagnetsLeft"));
		Assert.Equal(4, PlayerPrefs.GetInt("ShieldsLeft"));
		// Each power-up lasts 10 s: still on at 9.9 s and gone by 10.1 s.
		Wait(9.9f);
		Assert.True(Shown("RailsSlider") && Shown("Shield") && Shown("MagnetSlider"));
		Wait(0.2f);
		Assert.False(Shown("RailsSlider") || Shown("Shield") || Shown("MagnetSlider"));
		Assert.False(Get<BoxCollider2D>("RailsFloor").enabled || Get<CircleCollider2D>("MagnetCircle").enabled);

		// With no magnets saved, the button does nothing and the stock stays at 0.
		PlayerPrefs.SetInt("MagnetsLeft", 0);
		Click("Score", "ActivateMagnet");
		Assert.False(Shown("MagnetSlider"));
		Assert.Equal(0, PlayerPrefs.GetInt("MagnetsLeft"));
	}
}
