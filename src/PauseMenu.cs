/*
 * Escape pauses and resumes the game by toggling the pause panel and setting the time scale, with
 * a static flag that other scripts can read. A separate controls panel is opened and closed by
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;
    public GameObject controlsUI;
    // Start is called before the first frame update
    void Start()
    {
        // The static flag and the time scale outlast scene loads, so each new scene starts
        // unpaused.
        Resume();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameIsPaused)
            {
                Resume();
            }

            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Close()
    {
        controlsUI.SetActive(false);
    }

    public void Controls()
    {
        controlsUI.SetActive(true);
    }

    public void Menu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
