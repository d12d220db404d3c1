/*
 * Closes the options panel by setting the Animator's windowinverse bool, then deactivates the
 * panel 1.5 seconds later so the closing animation can play first.
 */
using UnityEngine;
using System.Collections;

public class BackButtonScript : MonoBehaviour
{
    public GameObject optionsPanel;
    Animator optionsPanelAnim;

    void Awake()
    {
        optionsPanelAnim = optionsPanel.GetComponent<Animator>();
    }

    public void WhenClicked()
    {
        CAVSAG.SetVariable(optionsPanelAnim, "windowinverse", true);
        StartCoroutine(delay(1.5f));
    }

    IEnumerator delay(float time)
    {
        yield return new WaitForSeconds(time);
        optionsPanel.SetActive(false);
    }
  
}
