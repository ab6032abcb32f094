using UnityEngine;
using UnityEngine.UI;

public class PlayerEnergies : MonoBehaviour
{
    public Slider greenEnergySlider, blueEnergySlider;
    public int maxBlueEnergy = 30, maxEXPEnergy = 30;

    public float currentEXP;
    // Start is called before the first frame update
    void Start()
    {
        greenEnergySlider.maxValue = maxEXPEnergy;
        // Must set maxValue first, since a slider clamps value to its current maximum.
        greenEnergySlider.value = currentEXP;

        blueEnergySlider.maxValue = maxBlueEnergy;
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
