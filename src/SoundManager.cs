/*
 * Plays sounds through one AudioSource on the singleton's object. A common sound is looked up in
 * commonSounds by its enum position, a clip plays directly, and a collection plays a random clip
 * at a random pitch. Every play first calls Check, which finds the AudioSource or adds one.
 */
using System.Collections.Generic;
using UnityEngine;

public enum CommonSound
{
    Select, Back, Switch
}

[CreateAssetMenu(menuName = "System/SoundCollection")]
public class SoundCollection : ScriptableObject
{
    public List<AudioClip> sounds;
    public float highestPitch = 1.03f;
    public float lowestPitch = 0.97f;
}

public class SoundManager : Singleton<SoundManager>
{
    protected SoundManager() { }

    AudioSource audioSource;
    public AudioClip[] commonSounds;

    // Start is called before the first frame update
    private void Start()
    {
        Check();
    }

    public void PlayOneShot(CommonSound sound)
    {
        Check();
        // Array order must match the enum: Select plays element 0, Back 1, Switch 2.
        audioSource.PlayOneShot(commonSounds[(int)sound]);
    }

    public void PlayOneShot(AudioClip sound)
    {
        Check();
        audioSource.PlayOneShot(sound);
    }
    public void PlayOneShot(SoundCollection collection)
    {
        Check();

        // The integer Range excludes its upper bound, so a list of three clips gives indexes 0 to
        // 2.
        int randomSoundIndex = Random.Range(0, collection.sounds.Count);
        var randomPitch = Random.Range(collection.lowestPitch, collection.highestPitch);
        audioSource.pitch = randomPitch;
        audioSource.PlayOneShot(collection.sounds[randomSoundIndex]);
    }

    private void Check()
    {
        audioSource = GetComponent<AudioSource>();

        if (!audioSource)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }
}

[CreateAssetMenu(menuName = "System/Value/Int")]
public class IntValue : ScriptableObject
{
    public int value;
}
