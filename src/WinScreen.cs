/*
 * Hides both win images, the score text and the background on Awake. ShowAWin or ShowBWin then
 * reveals that side's image, the background and a score line such as "3 - 1" from the match stats.
 */
using UnityEngine;
using UnityEngine.UI;


public class WinScreen : MonoBehaviour
{
    public Image winA;
    public Image winB;

    public Text scoreText;

    public Image background;

    public MatchStats stats;

    private void Awake()
    {
        winA.enabled = false;
        winB.enabled = false;
        scoreText.enabled = false;
        background.enabled = false;
    }

    void ShowScore()
    {
        scoreText.text = stats.scoreA + " - " + stats.scoreB;
        scoreText.enabled = true;
        background.enabled = true;    
    }

    public void ShowAWin()
    {
        winA.enabled = true;
        ShowScore();
    }

    public void ShowBWin()
    {
        winB.enabled = true;
        ShowScore();
    }
}
