/*
 * Holds a refillable store of blue energy for the player to draw from. The player sets isSuck
 * while drawing and enemies set cantUse, and Update reacts to both. While disabled the generator
 * turns red and pauses; otherwise it refills once drawing has stopped for a set wait.
 */
using UnityEngine;

using UnityEngine.UI;

public class EnergyGenerator : MonoBehaviour
{
    public Slider blueEnergySlider;
    public int maxBlueEnergy = 50;

    public SpriteRenderer currentSprite;
    public Sprite redSprite, blueSprite;

    public float regenRate = 5f;
    public float regenTimer = 0f;
    public float regenMaxWaitSec = 5f;

    public bool isRegen = false;
    public bool isSuck = false;

    public bool cantUse = false;
    public float deActivateTimer = 0f;
    public float deActivateMaxTime = 5f;

    // Start is called before the first frame update
    void Start()
    {
        regenTimer = regenMaxWaitSec;
        deActivateTimer = deActivateMaxTime;
        blueEnergySlider.maxValue = maxBlueEnergy;
    }

    // Update is called once per frame
    void Update()
    {
        // An enemy hit keeps the generator off for deActivateMaxTime seconds, then the timer
        // resets for the next hit.
        if (cantUse)
        {
            currentSprite.sprite = redSprite;
            deActivateTimer -= Time.deltaTime;
            if (deActivateTimer <= 0)
            {
                cantUse = false;
                currentSprite.sprite = blueSprite;
                deActivateTimer = deActivateMaxTime;
            }
            return;
        }
        Regenerate();
    }

    void Regenerate()
    {
        if (!isSuck)
        {
            // The slider clamps at its max, so refilling stops there without a check. With the
            // defaults, an empty store refills in 10 seconds after a 5-second wait.
            if (isRegen)
            {
                blueEnergySlider.value += Time.deltaTime * regenRate;
            }
            else
            {
                regenTimer -= Time.deltaTime;

                if (regenTimer <= 0)
                {
                    isRegen = true;
                    regenTimer = regenMaxWaitSec;
                }
            }

        }
        else
        {
            // Drawing cancels any refill and restarts the wait, so the wait counts from when
            // drawing ends.
            isRegen = false;
            regenTimer = regenMaxWaitSec;
        }

    }
}
