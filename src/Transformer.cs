/*
 * A station the player must keep charged. Each frame it loses green energy at decreaseAmount per
 * second, then blue energy once green is gone, and it shows the matching sprite. If blue falls to
 * the game manager's losingValue outside tutorial mode, the game is lost. Pressing C toggles a
 * mode that stops the drain.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transformer : MonoBehaviour
{
    public GameManager gameManager;
    


    [Header("Blue Energy")]
    public float currentBlueEnergy;
    public float blueStartingEnergy = 20f;
    public int maxBlueEnergy = 50;

    public Slider blueEnergySlider;

    [Header("Green Energy")]
    public int maxGreenEnergy = 60;
    public Slider greenEnergySlider;

    [Header("Sprites")]
    public SpriteRenderer currentSprite;
    public Sprite blueSprite, redSprite, greenSprite;


    [Header("Bools & Values")]
    public int decreaseAmount = 1;

    public float addValue = 0.2f;
    public bool hasGreenEnergy = false;

    public bool belowThreshold = false;
    public bool isTutorial;

    public bool cheatsOn = false;
    // Start is called before the first frame update
    void Start()
    {
        currentBlueEnergy = blueStartingEnergy;
        blueEnergySlider.maxValue = maxBlueEnergy;
        blueEnergySlider.value = currentBlueEnergy;

        greenEnergySlider.maxValue = maxGreenEnergy;
        // Green starts full, and blue starts at blueStartingEnergy, which is 20 of 50 by default.
        greenEnergySlider.value = maxGreenEnergy;
    }

    // Update is called once per frame
    void Update()
    {
        LosingEnergy();

        if(Input.GetKeyDown(KeyCode.C))
        {
            cheatsOn = !cheatsOn;
        }

        // Tutorial transformers still drain but can never cause a loss.
        if (isTutorial)
        {
            return;
        }

  

        // The check repeats every frame while blue stays at or below losingValue.
        if (blueEnergySlider.value <= gameManager.losingValue)
        {
            print("Player lose");
            gameManager.PlayerLose();
        }
    }


    public void LosingEnergy()
    {
        if (cheatsOn)
        {
            return;
        }
        if (greenEnergySlider.value > 0)
        {
            currentSprite.sprite = greenSprite;
            greenEnergySlider.value -= decreaseAmount * Time.deltaTime;
        }
        
        else
        {
            currentSprite.sprite = blueSprite;
            blueEnergySlider.value -= decreaseAmount * Time.deltaTime;
        }
            
      
       
    }
}
