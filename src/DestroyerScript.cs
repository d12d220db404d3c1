/*
 * Acts as the death zone: the player touching it ends the run, and anything else entering it is
 * removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyerScript : MonoBehaviour {
	public GameObject deadScreen;
	Animator anim;
	public GameObject score;
	Text scoreText;
	void Awake()
	{
		scoreText = score.GetComponent<Text>();
		anim = deadScreen.GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player")
		{
			// Shows the final score and death screen and freezes the game with timeScale 0;
			// afterAd and ButtonFunction later resume or restart from there.
			scoreText.text = string.Empty + HUDScript.finalScore;
			deadScreen.SetActive(true);
			ElectricityScript.MakeSound();
			Time.timeScale = 0f;
			anim.SetBool("pauseClicked",true);
			HUDScript.hud.SetHighScore();
			HUDScript.hud.SetAtomsCount();
		}
		else
		{
			if(other.tag != "MagnetCircleCol" && other.tag != "Shield")
			{
				if(other.gameObject.transform.parent)
				{
					// A child collider takes its whole parent with it, while the magnet circle and
					// shield are spared.
					Destroy(other.gameObject.transform.parent.gameObject);
				}
				else
				{
					Destroy(other.gameObject);
				}
			}
		}
	}
}
