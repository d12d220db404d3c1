using UnityEngine;


// CAVSAG ===> CommonAnimsVariablesSetterAndGetter
// because it is a common class for all the animations

public class CAVSAG : MonoBehaviour
{

    // Let's forget about Ref and Out, Simple variables and simple method calling and even unlike method overriding
    // as it will make a mess.

    #region Anims
    public static void SetVariable(Animator anim, string name, bool value)
    {
        anim.SetBool(name, value);
    }

    /// <summary>
    /// With no value the parameter fires as a trigger. Each overload needs an Animator parameter of
    /// the matching type.
    /// </summary>
    public static void SetVariable(Animator anim, string name)
    {
        anim.SetTrigger(name);
    }

    public static void SetVariable(Animator anim, string name, float value)
    {
        anim.SetFloat(name, value);
    }

    public static void SetVariable(Animator anim, string name, int value)
    {
        anim.SetInteger(name, value);
    }
    #endregion

    #region Sound

    /// <summary>
    /// True starts playback from the beginning and false stops it.
    /// </summary>
    public static void SoundTrigger(AudioSource sound, bool playState)
    {
        if (playState)
            sound.Play();
        else
            sound.Stop();
    }

    public static void VolumeAdjust(AudioSource sound, float currentVolume)
    {
        sound.volume = currentVolume;
    }
    #endregion
    
    
}
