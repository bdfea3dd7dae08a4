/*
 * Shows health as a fill ratio: SetHealth sets the foreground bar to health over max health at
 * once, and after bgDisplayDuration seconds Update eases the background bar toward that ratio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{
    public Image healthUI;
    public Image healthUIbg;
    public IntValue health;
    public Player player;

    public float bgDisplayDuration = 0.8f;
    public float animationSpeed = 3;

    private bool startRunBackAnimation = false;

    public void SetHealth()
    {
        healthUI.fillAmount = (float)health.value / player.stats.maxHealth;
        StartCoroutine(DelayedSetHealth(health.value));
    }

    private IEnumerator DelayedSetHealth(float val)
    {
        yield return new WaitForSeconds(bgDisplayDuration);
        startRunBackAnimation = true;
    }

    private void Update()
    {
        if (!startRunBackAnimation) return;

        float diff = healthUIbg.fillAmount - (float)health.value / player.stats.maxHealth;
        // Moving by a fraction of the remaining gap slows the bar as it closes: a gap of 0.2 at
        // speed 3 and 0.016 s per frame shrinks by about 0.0096.
        healthUIbg.fillAmount -= diff * animationSpeed * Time.deltaTime;

        if (diff <= 0.002)
        {
            startRunBackAnimation = false;
        }
    }
}
