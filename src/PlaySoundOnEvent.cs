/*
 * Hands the assigned clip to the shared SoundManager's PlayOneShot whenever PlaySoundEffect is
 * called.
 */
using UnityEngine;

public class PlaySoundOnEvent : MonoBehaviour
{
    public AudioClip soundEffect;

    public void PlaySoundEffect()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(soundEffect);
    }
}
