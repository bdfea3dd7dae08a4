/*
 * On Start, sets the shared health and max health values to maxhealth, takes 20 off health, and
 * raises the change and damage events. One second later it plays a random kit sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Raldatia
{
    public class Health : MonoBehaviour
    {
        public GameEvent onHealthChanged;

        public int maxhealth = 100;

        public IntValue healthRef;
        public IntValue maxHealthRef;

        public GameEvent damageReceived;

        public SoundCollection kitSounds;

        private void Start()
        {
            // The chained assignment gives both values the same starting number.
            healthRef.value = maxHealthRef.value = maxhealth;
            healthRef.value -= 20;
            onHealthChanged.Raise();
            damageReceived.Raise();

            StartCoroutine(Wait());
        }

        IEnumerator Wait()
        {
            yield return new WaitForSeconds(1);
            Singleton<SoundManager>.Instance.PlayOneShot(kitSounds);
        }
    }
}
