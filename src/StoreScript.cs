/*
 * Caches the Animator in Awake, which runs before Start, so Start can pass it with "storeentry" to
 * CAVSAG.SetVariable.
 */
using UnityEngine;
using System.Collections;

public class StoreScript : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Awake () {
	 	anim = GetComponent<Animator>();	
	}
	
	void Start () { 
		CAVSAG.SetVariable(anim,"storeentry");

	}

	/// <summary>
	/// Run as a coroutine, this pauses for time seconds.
	/// </summary>
	IEnumerator delay(float time){

		yield return new WaitForSeconds(time);
	}
}
