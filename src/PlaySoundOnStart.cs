using UnityEngine;

public class PlaySoundOnStart : MonoBehaviour
{
    public AudioClip readyForSwole;

    // Start is called before the first frame update
    private void Start()
    {
        // Needs a SoundManager instance to exist by the time this Start runs.
        SoundManager.Instance.PlayOneShot(readyForSwole);
    }
}
