/*
 * Each time this object is enabled, it copies the saved music volume to the gameplay music and the
 * saved sound volume to every listed sound.
 */
using UnityEngine;

public class VolumeControlGameplay : MonoBehaviour {
    public AudioSource gamePlayMusic;
    public AudioSource[] sounds;

	// Use this for initialization
	void OnEnable () {
        gamePlayMusic.volume = PlayerPrefs.GetFloat("musicvolume"); 

        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].volume = PlayerPrefs.GetFloat("soundvolume");
        }
	}
}
