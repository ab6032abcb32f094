/*
 * Decides the win and the enemy pace for the scene. Each frame it checks whether every
 * transformer's blue energy has reached transformerThreshold, which shows the win screen. It also
 * checks whether any transformer's green energy has dropped to noProtection, which shortens the
 * enemy spawn interval. Transformers call PlayerLose themselves.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public PlayerController player;
    public EnemySpawner enemySpawner;
    public Transformer[] transformers;

    public float transformerThreshold = 90f;
    
    public float losingValue;
    public float noProtection;
    
    public float decreaseValue = 2f;
    //Instance
    
    public static GameManager instance;
    
    [Header("Canvas")]
    public GameObject gameOverCanvas;
    public GameObject winGameCanvas;
    
    void Awake()
    {
        instance = this;

    }
    
    // Update is called once per frame
    void Update()
    {
       // Checked every frame; the win is shown once, as it removes the player.
       PlayerWin();   
       GreenEnergyGone();
    }

    public void GreenEnergyGone()
    {
        for (int i = 0; i < transformers.Length; i++)
        {
            // belowThreshold latches, so each transformer speeds up spawning only once. With three
            // transformers, a 30-second interval and decreaseValue 2, the interval ends at 24
            // seconds.
            if (transformers[i].greenEnergySlider.value <= noProtection && !transformers[i].belowThreshold)
            {
                transformers[i].belowThreshold = true;
                enemySpawner.spawnTime -= decreaseValue;
            }
        }
           
    }

    public void PlayerLose()
    {
        Debug.Log("Player do lose");
        gameOverCanvas.SetActive(true);
        Destroy(player.gameObject);
        
    }

    public void PlayerWin()
    {
        // With an empty transformers array the check passes at once.
        bool isAllTrans = true;
        for (int i = 0; i < transformers.Length; i++)
        {
            if (transformers[i].blueEnergySlider.value < transformerThreshold)
            {
                isAllTrans = false;
                break;
            }
        }

        if (isAllTrans && player != null)
        {
            winGameCanvas.SetActive(true);
            Destroy(player.gameObject);
            print("Won");
        }
    }

}
