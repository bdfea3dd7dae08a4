using UnityEngine;

public class DestroyEffect : MonoBehaviour
{
    void Start()
    {
        // This needs a ParticleSystem on the same object, and the delay is its main duration in
        // seconds.
        Destroy( // Calls the Destroy Routine
            this.gameObject, //Affects this Object
            // after X seconds(particle system length)
            GetComponent<ParticleSystem>().main.duration);
    }
}
