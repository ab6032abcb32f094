using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void Retry()
    {
        // Reloads the current scene by index, restarting the level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void MainMenu()
    {
        // Scene names must match the build settings.
        SceneManager.LoadScene("MainMenu");
    }
}
