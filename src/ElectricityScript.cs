using UnityEngine;

/// <summary>
/// Electric rails: MakeSound plays the electricity sound, the AudioSource on the rails, when the
/// hero dies.
/// </summary>
public class ElectricityScript : MonoBehaviour {

	public static ElectricityScript electricity;

	void Awake()
	{
		electricity = GetComponent<ElectricityScript>();
	}

	public static void MakeSound()
	{
		electricity.GetComponent<AudioSource>().Play();
	}
}
