/*
 * Checks gameplay once a run has started. It covers running speed and the camera, firing, the jump
 * rules, background and spawner behaviour, the destroyer behind the hero, score thresholds, both
 * enemy kinds, and the power-ups that fight them. Tests place prefabs from the spawners' own lists
 * relative to the hero. They then step the engine by time or by single frames and read velocities,
 * positions, health and shown objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	public RunTests()
	{
		StartRun();
	}

	/// <summary>
	/// The hero's 2D rigid body.
	/// </summary>
	static Rigidbody2D Body
	{
		get { return Find("Hero").rigidbody2D; }
	}

	[Fact]
	public void HeroRunsWithTheCameraAheadAndFires()
	{
		float x = Hero.position.x;
		Wait(1);
		// The hero covers 10 units per second, and the camera sits 6 units ahead of it.
		Assert.Equal(x + 10, Hero.position.x, 1);
		Assert.Equal(Hero.position.x + 6, Find("MainCamera").transform.position.x, 1);

		Click("Hero", "FireAmmo");
		GameObject shot = Find("HeroShot");
		Assert.Equal(Find("Muzzle").transform.position.x, shot.transform.position.x, 3);
		Assert.True(Get<AudioSource>("ShootSound").isPlaying);
		// Each shot costs 0.025 health.
		Assert.Equal(0.975f, Health, 3);
		Host.Frame();
		// The shot's speed is set on the next frame, at 20 units per second forward.
		Assert.Equal(20f, shot.rigidbody2D.velocity.x, 3);
	}

	[Fact]
	public void SecondJumpIsHalfAndAThirdWaitsForTheGround()
	{
		// Turns on the rails floor so the hero has ground under it.
		Click("Score", "ActivateRails");
		Click("Hero", "Jump");
		Host.Frame();
		// The jump speed is 14, and 0.785 is what gravity removes in one frame.
		Assert.Equal(14f - 0.785f, Body.velocity.y, 2);
		Wait(0.3f);
		float before = Body.velocity.y;
		Click("Hero", "Jump");
		Host.Frame();
		// A second jump adds half of that, 7, to the current speed.
		Assert.Equal(before + 7f - 0.785f, Body.velocity.y, 2);
		before = Body.velocity.y;
		Click("Hero", "Jump");
		Host.Frame();
		// A third jump adds nothing until the hero lands.
		Assert.Equal(before - 0.785f, Body.velocity.y, 2);

		// Steps single frames, at most 400, until vertical speed reaches 0 on landing.
		for (int i = 0; i < 400 && Body.velocity.y != 0; i++)
		{
			Host.Frame();
		}
		Wait(0.1f);
		Click("Hero", "Jump");
		Host.Frame();
		Assert.Equal(14f - 0.785f, Body.velocity.y, 2);
	}

	[Fact]
	public void BackgroundTriggerMovesAheadAndEachSpawnerSpawnsOnce()
	{
		Wait(0.4f);
		// Within 0.4 s, both the trigger and the background have moved to x 36.
		Assert.Equal(36f, Find("BGTrigger").transform.position.x);
		Assert.Equal(36f, Find("Background").transform.position.x);
		// Forces one terrain spawn; over the next 2 s, each name appears exactly once among
		// everything seen.
		Get<SpawnScript>("TerrainSpawner").Spawn();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		for (int i = 0; i < 20; i++)
		{
			Wait(0.1f);
			seen.UnionWith(Host.SceneObjects);
		}
		Assert.Single(seen, o => o.name == "TerrainPlatform");
		Assert.Single(seen, o => o.name == "Atoms");
		Assert.Single(seen, o => o.name == "Charge");
		Assert.Single(seen, o => o.name == "Enemy1" || o.name == "Enemy2");
	}

	[Fact]
	public void AnyBackgroundTileCanBeChosen()
	{
		BGSpawnScript trigger = Get<BGSpawnScript>("BGTrigger");
		// With seed 7, ten trigger entries over a two-tile list pick the added tile at least once.
		trigger.spawnObj = new[] { trigger.spawnObj[0], Host.MakePrefab(new GameObject("OtherBackground")) };
		for (int i = 0; i < 10; i++)
		{
			trigger.gameObject.SendMessage("OnTriggerEnter2D", Find("Hero").GetComponent<BoxCollider2D>());
		}
		Assert.Contains(Host.SceneObjects, o => o.name == "OtherBackground");
	}

	[Fact]
	public void PlatformsEnemiesAndAtomsKeepComing()
	{
		Click("Score", "ActivateRails");
		Click("Hero", "Jump");
		Click("Hero", "Jump");
		HashSet<GameObject> seen = new HashSet<GameObject>();
		float top = Hero.position.y;
		// Runs 95 steps of 0.1 s, 9.5 s in all, collecting only top-level objects; top tracks the
		// hero's highest y plus 1.
		for (int i = 0; i < 95; i++)
		{
			Wait(0.1f);
			seen.UnionWith(Host.SceneObjects.Where(o => o.transform.parent == null));
			top = System.Math.Max(top, Hero.position.y + 1);
		}
		Assert.True(top < 5);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(100f, Find("BGTrigger").transform.position.x);
		Assert.True(seen.Count(o => o.name == "TerrainPlatform") >= 3);
		Assert.True(seen.Count(o => o.name == "Atoms") >= 3);
		Assert.True(seen.Count(o => o.name == "Enemy1" || o.name == "Enemy2") >= 3);
	}

	[Fact]
	public void DestroyerTakesAChildsParentButSparesTheMagnetCircle()
	{
		Click("Score", "ActivateMagnet");
		// A row placed 44 units behind the hero is removed within 0.1 s, while the hero and its
		// magnet circle stay.
		GameObject row = Spawn("AtomSpawner", 0, -44, 0);
		Wait(0.1f);
		Assert.False(row);
		Assert.True(Shown("Hero") && Shown("MagnetCircle"));
	}

	/// <summary>
	/// At x 800.5 the distance alone scores 800; at 790.5 the score is 790 plus 50 kill points,
	/// giving 840. Both reach 800.
	/// </summary>
	[Theory]
	[InlineData(800.5f, 0, "SCORE : 800")]
	[InlineData(790.5f, 50, "SCORE : 840")]
	public void SpawnerTimingsChangeAtAScoreOf800(float x, int killPoints, string score)
	{
		// The terrain spawner's maximum before the threshold is crossed.
		Assert.Equal(2f, Get<SpawnScript>("TerrainSpawner").maxTime);
		Hero.position = new Vector3(x, -2, 0);
		HUDScript.hud.EnemyKillScore(killPoints);
		Host.Frame();
		Assert.Equal(score, Text("Score"));
		Assert.Equal(3f, Get<SpawnScript>("TerrainSpawner").maxTime);
		Assert.Equal(15f, Get<SpawnScript>("ChargeSpawner").minTime);
		Assert.Equal(20f, Get<SpawnScript>("ChargeSpawner").maxTime);
		Assert.Equal(2.7f, Get<SpawnScript>("EnemySpawner").maxTime);
	}

	[Fact]
	public void Enemy1RunsAtTheHeroAndHurtsOnContact()
	{
		GameObject enemy = Spawn("EnemySpawner", 0, 9, -2.4f);
		Wait(0.04f);
		Assert.True(enemy.GetComponent<Animator>().GetBool("runState"));
		Assert.True(Get<AudioSource>("EnemyGrowlSound").isPlaying);
		Assert.Equal(-5f, enemy.rigidbody2D.velocity.x);
		Wait(1);
		// Enemy1 runs in at 5 units per second, and one contact costs 0.5 health.
		Assert.Equal(0.5f, Health, 3);
	}

	[Fact]
	public void Enemy2StopsAndFiresPairsThatHurtTheHero()
	{
		GameObject enemy = Spawn("EnemySpawner", 1, 9, -2.4f);
		Wait(0.04f);
		Assert.Equal(2, Host.SceneObjects.Count(o => o.name == "EnemyShot"));
		Assert.Equal(0f, enemy.rigidbody2D.velocity.x);
		Assert.True(Get<AudioSource>("EnemyShootSound").isPlaying);
		Wait(0.3f);
		// Each pair of shots costs 0.02, so health reads 0.98 and then 0.96.
		Assert.Equal(0.98f, Health, 3);
		Assert.True(Find("Hero").GetComponent<AudioSource>().isPlaying);
		Wait(0.3f);
		Assert.Equal(0.96f, Health, 3);
	}

	[Fact]
	public void Enemy2TurnsAtALedge()
	{
		Wait(1);
		// The enemy lands at world x -5.2. It turns round and walks right at 5 units per second,
		// covering 1 unit per 0.2 s.
		GameObject enemy = Spawn("EnemySpawner", 1, -Hero.position.x - 5.2f, -2.4f);
		Wait(0.2f);
		Assert.Equal(-1f, enemy.transform.localScale.x);
		float x = enemy.transform.position.x;
		Wait(0.2f);
		Assert.Equal(x + 1, enemy.transform.position.x, 1);
	}

	[Fact]
	public void HeroShotKillsAnEnemyAndGoes()
	{
		GameObject enemy = Spawn("EnemySpawner", 0, 5, -2.4f);
		Click("Hero", "FireAmmo");
		GameObject shot = Find("HeroShot");
		Wait(0.3f);
		Assert.True(Get<AudioSource>("EnemyDeadSound").isPlaying);
		Assert.True(enemy.transform.Find("DieParticles").GetComponent<ParticleSystem>().isPlaying);
		Assert.False(enemy.GetComponent<BoxCollider2D>().enabled || enemy.GetComponent<CircleCollider2D>().enabled);
		Assert.False(shot);
		// The kill adds 50 to the distance score; health loses only the 0.025 cost of the shot.
		Assert.Equal("SCORE : " + (50 + (int)Hero.position.x), Text("Score"));
		Wait(0.5f);
		Assert.False(enemy);
		Assert.Equal(0.975f, Health, 3);
	}

	[Fact]
	public void ShieldKillsAnEnemyAndItsShotsAndStays()
	{
		Click("Score", "ActivateShield");
		GameObject enemy = Spawn("EnemySpawner", 1, 4, -2.4f);
		Wait(0.3f);
		// The shield takes the enemy out while the hero keeps full health.
		Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("SCORE : " + (50 + (int)Hero.position.x), Text("Score"));
		Assert.True(Shown("Shield"));
		Assert.Equal(1f, Health);
	}
}
