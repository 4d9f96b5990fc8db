/*
 * PlaySound plays once, through this object's AudioSource, the clip whose name equals the
 * SoundName's text.
 */
using UnityEngine;

public class AudioManger : MonoSingletonBase<AudioManger>
{
    public enum SoundName
    {
        ButtonClick,
        Fuelout,
    }

    //与SoundName同名的音效
    public AudioClip[] clips;

    public void PlaySound(SoundName soundName)
    {
        GetComponent<AudioSource>().PlayOneShot(Array.Find(clips, clip => clip.name == soundName.ToString()));
    }
}
