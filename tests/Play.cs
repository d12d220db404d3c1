using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh engine with empty PlayerPrefs and a fixed seed,
/// and taps its buttons.
/// </summary>
public abstract class Play
{
	protected Play(int screenWidth = 1920)
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		FB.Logout();
		Random.seed = 7;
		Scenes.Start(new[] { "-screen-width", screenWidth.ToString(), "-screen-height", "1080" });
	}

	protected static GameObject Find(string name)
	{
		GameObject found = Program.Find(name);
		Assert.True(found != null, name + " is not shown");
		return found;
	}

	protected static T Get<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}

	protected static void Click(string name, string method, string argument = null)
	{
		Find(name).SendMessage(method, argument);
	}

	protected static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	protected static string Text(string name)
	{
		return Get<Text>(name).text;
	}

	protected static bool Shown(string name)
	{
		return Program.Find(name) != null && (Program.Find(name).GetComponent<Text>()?.enabled ?? true);
	}

	protected static float Health
	{
		get { return Get<Slider>("HealthSlider").value; }
	}

	protected static Transform Hero
	{
		get { return Find("Hero").transform; }
	}

	protected static void StartRun()
	{
		Click("MenuManager", "WhenClickedPlay");
		Wait(0.6f);
	}

	/// <summary>
	/// Copies a prefab of a spawner's list ahead of the hero, as the spawner does.
	/// </summary>
	protected static GameObject Spawn(string spawner, int index, float ahead, float y)
	{
		return Spawn(Get<SpawnScript>(spawner).spawnObj[index], ahead, y);
	}

	protected static GameObject Spawn(GameObject prefab, float ahead, float y)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(Hero.position.x + ahead, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// Leaves a spawner only an empty object to copy, so none of its prefabs comes by chance, and
	/// gives back those prefabs.
	/// </summary>
	protected static GameObject[] StopSpawner(string spawner)
	{
		SpawnScript spawnScript = Get<SpawnScript>(spawner);
		GameObject[] prefabs = spawnScript.spawnObj;
		spawnScript.spawnObj = new[] { Host.MakePrefab(new GameObject("Nothing")) };
		return prefabs;
	}

	protected static void Die()
	{
		HUDScript.hud.TakeDamage(1);
		Wait(0.6f);
	}
}
