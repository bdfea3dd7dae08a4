using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    public Text countdownUI;
    public IntValue matchLength;

    // End event
    public GameEvent onCountdownFinished;

    float remainingTime = 0;
    float startTime = 0;

    bool ended = false;

    // Update is called once per frame
    void Update()
    {
        // Do nothing before countdown was started
        if (startTime <= 0) return;

        remainingTime = startTime - Time.time;
        // Update UI to current remaining time
        countdownUI.text = Mathf.CeilToInt(Mathf.Max(0, remainingTime)).ToString();

        // The ended flag makes the event fire only once, while the text stays clamped at zero.
        if (!ended && remainingTime <= 0)
        {
            Debug.Log("Match ended");
            onCountdownFinished.Raise();

            remainingTime = 0;
            ended = true;
        }
    }

    public void StartCountdown()
    {
        // Until this is called, startTime stays zero and Update does nothing.
        startTime = Time.time + matchLength.value;
    }
}
