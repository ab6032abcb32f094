/*
 * Turns a full green bar into levels. Each level-up empties the bar, raises its max, awards one
 * upgrade point and updates the level text.
 */
using UnityEngine;
using TMPro;

public class PlayerEXP : MonoBehaviour
{
    public PlayerEnergies playerEnergy;
    public PlayerUpgrades playerUpgrade;

    public float initial_EXP = 30f;
    public float levelMultiplier = 1.1f;

    public int maxLevel = 15;
    public int Level = 1;


    public TMP_Text levelCount;
    // Start is called before the first frame update
    void Start()
    {
        levelCount.text = Level.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerEnergy.greenEnergySlider.value >= playerEnergy.greenEnergySlider.maxValue)
        {
            LevelUp();
        }
    }

    void LevelUp()
    {
        // At maxLevel the bar stays full and nothing more happens.
        if (Level == maxLevel)
        {
            return;
        }
        playerEnergy.greenEnergySlider.value = 0f;
        Level++;
        AudioManager.instance.Play("LevelUp");

        playerUpgrade.upgradePoints++;
        levelCount.text = Level.ToString();

        // The next max is initial_EXP times levelMultiplier raised to the new level, so reaching
        // level 2 gives 30 × 1.1² = 36.3 with the defaults.
        playerEnergy.greenEnergySlider.maxValue = initial_EXP * Mathf.Pow(levelMultiplier, Level);


    }
}
