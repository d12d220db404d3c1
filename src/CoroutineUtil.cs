/*
 * Provides a wait measured in real time, which keeps running while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class CoroutineUtil : MonoBehaviour {

	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		// Checks once per frame; a time of 0 still waits one frame, and a negative time ends at
		// once.
		while (Time.realtimeSinceStartup <= start + time)
		{
			yield return null;
		}
	}
}
