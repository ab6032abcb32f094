/*
 * Moves the player and handles energy transfer. Input is read in Update and velocity is applied in
 * FixedUpdate. Holding Left Shift at the generator draws its blue energy. Space at a transformer
 * hands blue energy over and earns green energy, and E hands green energy over. Trigger enter and
 * exit track which of the two the player stands in.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed;
    
    private Rigidbody2D rb;
    private Vector2 moveDirection;

    Transformer transformer; //Transformer to Pass Energy
    public EnergyGenerator energyGenerator; //Energy Generator

    public PlayerEnergies playerEnergies;
    public float increaseAmount = 5f;
    public float divideValue = 3f;

    bool inTransformer;
    bool inGenerator;
    
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        ProcessInputs();
    }

    void FixedUpdate()
    {
        Move();
    }

    void ProcessInputs()
    {
        float xInput = Input.GetAxisRaw("Horizontal");
        float yInput = Input.GetAxisRaw("Vertical");

        // Normalizing keeps diagonal movement as fast as straight movement.
        moveDirection = new Vector2(xInput, yInput).normalized;

        TakeEnergy();
        GiveEnergy();

    }

    void Move()
    {
        rb.velocity = new Vector2(moveDirection.x * moveSpeed, moveDirection.y * moveSpeed);
    }

    void TakeEnergy()
    {
        if (Input.GetKey(KeyCode.LeftShift) && inGenerator && energyGenerator.blueEnergySlider.value > 0 && !energyGenerator.cantUse && playerEnergies.blueEnergySlider.value < playerEnergies.blueEnergySlider.maxValue)
        {
            // The sound plays only on the first frame of a draw, since isSuck stays set until
            // Shift is released.
            if (!energyGenerator.isSuck)
            {
                AudioManager.instance.Play("Absorb");
            }
            // Setting isSuck also stops the generator from refilling while the player draws.
            energyGenerator.isSuck = true;
            playerEnergies.blueEnergySlider.value += increaseAmount * Time.deltaTime;
            energyGenerator.blueEnergySlider.value -= increaseAmount * Time.deltaTime;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            energyGenerator.isSuck = false;
        }
    }

    void GiveEnergy()
    {
        if (Input.GetKey(KeyCode.Space) && inTransformer && transformer.blueEnergySlider.value >= 0 && playerEnergies.blueEnergySlider.value > 0) //Give blue energy
        {
            playerEnergies.blueEnergySlider.value -= increaseAmount * Time.deltaTime; //decrease players Blue Energy
            // With increaseAmount 5 and divideValue 3, one second moves 5 blue energy from player
            // to transformer and earns about 1.67 green.
            playerEnergies.greenEnergySlider.value += increaseAmount * Time.deltaTime / divideValue; //increase players green energy
            transformer.blueEnergySlider.value += increaseAmount * Time.deltaTime; //increase transformers blue energy
        }


        if (Input.GetKey(KeyCode.E) && inTransformer && playerEnergies.greenEnergySlider.value > 0)
        {
            playerEnergies.greenEnergySlider.value -= increaseAmount * Time.deltaTime;
            Debug.Log("Giving green energy");
            transformer.greenEnergySlider.value += increaseAmount * Time.deltaTime;
        }

        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Transformer"))
        {
            // The transformer is taken from the trigger, while the generator comes from the
            // inspector field.
            transformer = collision.GetComponent<Transformer>(); //Grab transformer script
            inTransformer = true;
        }

        if (collision.gameObject.CompareTag("EnergyGenerator"))
        {
            inGenerator = true;
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Transformer"))
        {
            transformer = null;
            inTransformer = false;
        }

        if (collision.gameObject.CompareTag("EnergyGenerator"))
        {
            // Leaving the generator ends a draw even if Shift is still held, which lets the
            // generator start its refill wait.
            energyGenerator.isSuck = false;
            inGenerator = false;
        }
    }




}
