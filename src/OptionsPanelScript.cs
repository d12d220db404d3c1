/*
 * Counts in PlayerPrefs how many times this panel has started and sets its windowentry animation
 * flag through CAVSAG.SetVariable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptionsPanelScript : MonoBehaviour {
    Animator anim;
    public static int counter;
	// Use this for initialization
    private void Awake()
    {
        anim = GetComponent<Animator>();
        counter = PlayerPrefs.GetInt("optionscounter");
    }

    void Start () {
        // The count is loaded in Awake and incremented in Start, so each Start raises the saved
        // optionscounter by one, e.g. 3 becomes 4.
        PlayerPrefs.SetInt("optionscounter",counter = (counter + 1));
        CAVSAG.SetVariable(anim, "windowentry", true);
        StartCoroutine(delay(1));
	}
    
    IEnumerator delay(float time)
    {
        yield return new WaitForSeconds(time);
    }
	

}
