/*
 * Runs the upgrade shop. B opens the panel and freezes time. Buttons spend points earned from
 * levels on bigger blue capacity, faster movement or faster energy transfer, each up to
 * maxUpgradeLevel. Update mirrors each level onto its slider and the point count onto its text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class PlayerUpgrades : MonoBehaviour
{
    [Header("Upgradables")]
    public int maxUpgradeLevel = 5;
    public int playerHoldCapacity_Level = 1;
    public int playerSpeedUpgrade_Level = 1;

    public int playerAsborbGiveSpeed_Level = 1;


    [Header("CanvasUI")]
    public GameObject upgradeShopUI;

    public PlayerController player;
    public PlayerEXP playerEXP;
    public PlayerEnergies playerEnergies;

    [Header("Sliders")]
    public Slider hold_UpgradeSlider;
    public Slider moveSpeed_UpgradeSlider;
    public Slider absorbGiveSpeed_UpgradeSlider;

    public int upgradePoints;

    public TMP_Text upgradePtCount;

    // Update is called once per frame
    void Update()
    {
        hold_UpgradeSlider.value = playerHoldCapacity_Level;
        moveSpeed_UpgradeSlider.value = playerSpeedUpgrade_Level;
        absorbGiveSpeed_UpgradeSlider.value = playerAsborbGiveSpeed_Level;

        if(Input.GetKeyDown(KeyCode.B))
        {
            upgradeShopUI.SetActive(true);
            Time.timeScale = 0.0f;
        }

        upgradePtCount.text = upgradePoints.ToString();
    }

    public void CloseUI()
    {
        // Closing the shop restores normal time speed.
        upgradeShopUI.SetActive(false);
        Time.timeScale = 1f;
    }

    public void UpgradePlayerHold()
    {
        float maxEnergy = playerEnergies.blueEnergySlider.maxValue;
        float holdX = 1.2f;

        // A maxed upgrade or an empty point pool leaves everything unchanged.
        if (playerHoldCapacity_Level == maxUpgradeLevel || upgradePoints == 0)
        {
            return;

        }

        if (upgradePoints > 0)
        {
            // The current max is scaled by 1.2 raised to the current level, so a 30 max becomes 36
            // at level 1, then 36 × 1.44 = 51.84 at level 2.
            playerEnergies.blueEnergySlider.maxValue = maxEnergy * Mathf.Pow(holdX, playerHoldCapacity_Level);
            playerHoldCapacity_Level++;
        }
        upgradePoints--;

       
        
    }

    public void UpgradePlayerSpeed()
    {
        float ogSpeed = player.moveSpeed;
        int upgradeSpeed = 1;

        if (playerSpeedUpgrade_Level == maxUpgradeLevel || upgradePoints == 0)
        {
            return;
        }

        if (upgradePoints > 0)
        {
            // Each purchase adds 1 to the current speed.
            player.moveSpeed = ogSpeed + upgradeSpeed;
            playerSpeedUpgrade_Level++;
        }


       upgradePoints--;
    }

    public void UpgradeAbsorbGive()
    {
        float ogAbsorptionSpeed = player.increaseAmount;
        int upgradeAbsorb = 5;

        if (playerAsborbGiveSpeed_Level == maxUpgradeLevel || upgradePoints == 0)
        {
            return;
        }

        if (upgradePoints > 0)
        {
            // The bonus grows with level: starting from 5, buying at level 1 gives 10, then buying
            // at level 2 gives 20.
            player.increaseAmount = ogAbsorptionSpeed + (upgradeAbsorb * playerAsborbGiveSpeed_Level);
            playerAsborbGiveSpeed_Level++;
        }

        upgradePoints--;
    }
}
