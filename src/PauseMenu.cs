/*
 * Handles Escape and Tab while a round runs, switching between play, the pause panel and the
 * upgrades screen; once EndGameMenu sets gameEnd, both keys are ignored. Pausing sets
 * Time.timeScale to 0, which stops scripts that check for a scale of 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public bool gameIsPause = false;
    public GameObject pauseMenuUI;
    public UpgradesMenu upgradesMenu;
    public EndGameMenu endGameMenu;

    void Update()
    {
        if (endGameMenu.gameEnd == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape opens the pause panel only when no menu is open; otherwise it closes
                // whichever one is open, checking upgrades first.
                if (gameIsPause == false && upgradesMenu.gameIsUpgrade == false)
                {
                    Pause();
                }
                else if (upgradesMenu.gameIsUpgrade == true)
                {
                    upgradesMenu.ResumeFromUpgrade();
                }
                else
                {
                    ResumeFromPause();
                }
            }

            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (gameIsPause == false && upgradesMenu.gameIsUpgrade == false)
                {
                    upgradesMenu.Upgrade();
                }
                else if (upgradesMenu.gameIsUpgrade == true)
                {
                    upgradesMenu.ResumeFromUpgrade();
                }
            }
        }

       
    }

    public void Pause()
    {
        gameIsPause = true;
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
    }

    public void ResumeFromPause()
    {
        gameIsPause = false;
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Time.timeScale keeps its value across a scene load, so it is reset here or the reloaded
        // scene would stay frozen.
        Time.timeScale = 1f;
    }

    public void Quit()
    {
        SceneManager.LoadScene(0);

    }
}
