/*
 * Binds a UI slider to the saved sound-effect volume. Awake collects the listed AudioSources and
 * sets the slider from soundvolume. Update, whenever the slider moves, saves the value and applies
 * it to each source through CAVSAG.VolumeAdjust, and it tints the icon red at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSliderScript : MonoBehaviour {
    Slider soundSlider;
    public GameObject soundImg;
    SpriteRenderer soundImage;
    private Color defaultColor;
    public GameObject[] soundsGO;
    private AudioSource[] sounds;
    public static float currentVolume;


    void Awake()
    {
        sounds = new AudioSource[soundsGO.Length];
        for (int i = 0; i < soundsGO.Length; i++)
        {
            sounds[i] = soundsGO[i].GetComponent<AudioSource>();
        }
        soundSlider = GetComponent<Slider>();
        soundImage = soundImg.GetComponent<SpriteRenderer>();
        defaultColor = soundImage.color;
        // Setting both in one assignment keeps Update from treating the loaded value as a change;
        // the sources are adjusted only after the slider moves.
        soundSlider.value = currentVolume = PlayerPrefs.GetFloat("soundvolume");
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (soundSlider.value != currentVolume)
        {
            currentVolume = soundSlider.value;
            PlayerPrefs.SetFloat("soundvolume", currentVolume);


            for (int i = 0; i < sounds.Length; i++)
            {
                CAVSAG.VolumeAdjust(sounds[i], currentVolume);
            }

        }

        if (currentVolume == 0)
        {
            soundImage.color = Color.red;
        }
        else
        {
            soundImage.color = defaultColor;
        }


    }
}
