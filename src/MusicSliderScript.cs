/*
 * Binds a UI slider to the saved music volume. Awake collects the listed objects' AudioSources
 * into a static array, loads musicvolume into the slider and passes it to each source through
 * CAVSAG.VolumeAdjust. Update saves and reapplies the volume whenever the slider moves, and tints
 * the icon red at zero. OnDisable reloads the saved value, so the slider and sources match
 * PlayerPrefs again when the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSliderScript : MonoBehaviour {
    Slider musicSlider;
    public GameObject[] musicsGO;
    public static AudioSource[] musics;
    public GameObject musicImg;
    SpriteRenderer musicImage;
    private Color defaultColor;
    public static float currentVolume;


    void OnDisable() {
        // The chained assignment keeps the slider and currentVolume equal, so the next Update sees
        // no change and writes nothing back.
        musicSlider.value = currentVolume = PlayerPrefs.GetFloat("musicvolume");
        
        for (int i = 0; i < musics.Length; i++)
        {
            CAVSAG.VolumeAdjust(musics[i], currentVolume);
        }
    }

    void Awake()
    {
        musics = new AudioSource[musicsGO.Length];
        for (int i = 0; i < musicsGO.Length; i++)
        {
            musics[i] = musicsGO[i].GetComponent<AudioSource>();
        }
        musicSlider = GetComponent<Slider>();
        musicImage = musicImg.GetComponent<SpriteRenderer>();
        defaultColor = musicImage.color;
        // Seeds full volume the first time the options open, because a missing float key would
        // read as 0 and mute the music.
        if (PlayerPrefs.GetInt("FirstOpenMusic") == 0)
        {
            PlayerPrefs.SetInt("FirstOpenMusic", 1);
            PlayerPrefs.SetFloat("musicvolume", 1);
        }
        musicSlider.value = currentVolume = PlayerPrefs.GetFloat("musicvolume");

        for (int i = 0; i < musics.Length; i++)
        {
            CAVSAG.VolumeAdjust(musics[i], currentVolume);
        }
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Comparing against currentVolume means PlayerPrefs is written only on frames where the
        // slider actually changed.
        if (musicSlider.value != currentVolume)
        {
            currentVolume = musicSlider.value;
            PlayerPrefs.SetFloat("musicvolume", currentVolume);

            for (int i = 0; i < musics.Length; i++)
            {
                CAVSAG.VolumeAdjust(musics[i], currentVolume);
            }
        }

        if (currentVolume == 0)
        {
            musicImage.color = Color.red;
        }
        else
        {
            musicImage.color = defaultColor;
        }


    }
}
