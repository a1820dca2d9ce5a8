/*
 * Keeps a running score, a countdown time score and a high score stored in PlayerPrefs under the
 * key highScore, and writes them to UI texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour
{
    public float score, highScore, timeScore;
    public Text scoreText;
    public Text[] highScoreText;
    public bool ResetHighscor;
    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        // timeScore starts at 100 and loses one per second of scaled game time.
        timeScore = 100f;
        highScore = PlayerPrefs.GetFloat("highScore", 0);
        if (ResetHighscor)
        {
            ResetHighscore();
        }
    }

    // Update is called once per frame
    void Update()
    {
        TimeScore();
    }

    public void AddScore(float score)
    {
        this.score += score;
    }

    public void TimeScore()
    {
        timeScore -= Time.deltaTime;
    }

    public void SetNewHighScore()
    {
        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetFloat("highScore", highScore);
        }
    }

    /// <summary>
    /// Writing the score text also saves a new high score when the current score beats the stored
    /// one.
    /// </summary>
    public void ScoreToText()
    {
        scoreText.text = score.ToString("0");
        SetNewHighScore();
    }

    public void HighScoreToText()
    {
        // Fills exactly the first two high score texts, so highScoreText needs at least two
        // entries.
        for (int i = 0; i <= 1; i++)
        {
            highScoreText[i].text = highScore.ToString("0");
        }
    }

    public void ResetHighscore()
    {
        highScore = 0;
        PlayerPrefs.SetFloat("highScore", 0);
    }
}
