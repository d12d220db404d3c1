/*
 * Start runs a five-second coroutine whose wait ends without changing any state.
 */
using UnityEngine;
using System.Collections;

public class InitialDelay : MonoBehaviour {
	// Use this for initialization
	void Start () {
        StartCoroutine(delay(5));
	}

    IEnumerator delay(float time)
    {
        yield return new WaitForSeconds(time);
    }

	
}
