/*
 * Ends a round by showing the win or lose panel, freezing time and switching the audio clip;
 * gameEnd makes PauseMenu ignore Escape and Tab afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameMenu : MonoBehaviour
{
    public bool gameEnd = false;
    public GameObject WinMenuUI;
    public GameObject LoseMenuUI;
    public ScoreCounter scoreCounter;
    public SetAudioClip setAudioClip;


    public void WinGameMenu()
    {
        gameEnd = true;
        WinMenuUI.SetActive(true);
        Time.timeScale = 0f;
        scoreCounter.ScoreToText();
        scoreCounter.HighScoreToText();
        setAudioClip.SetClip(3);
    }

    /// <summary>
    /// Unlike a win, a loss refreshes only the high-score text.
    /// </summary>
    public void LoseGameMenu()
    {
        gameEnd = true;
        LoseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        scoreCounter.HighScoreToText();
        setAudioClip.SetClip(4);
    }
}
