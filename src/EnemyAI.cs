/*
 * Moves an enemy straight toward the tagged energy generator and removes it on contact. Touching
 * the player plays a damage sound, while reaching the generator switches the generator off for a
 * while.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed = 5f;
    private Vector2 movement;


    //Targets
    private EnergyGenerator energyGenerator;

    // Start is called before the first frame update
    void Start()
    {
        energyGenerator = GameObject.FindGameObjectWithTag("EnergyGenerator").GetComponent<EnergyGenerator>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The direction is recomputed every frame as a unit vector, so it follows the generator's
        // position and speed alone sets the pace.
        Vector3 direction = energyGenerator.transform.position - transform.position;
        direction.Normalize();
        movement = direction;
    }

    private void FixedUpdate()
    {
        moveEnemy(movement);
    }

    void moveEnemy(Vector2 direction)
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the enemy covers speed units
        // per second.
        rb.MovePosition((Vector2)transform.position + (direction * speed * Time.deltaTime));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            AudioManager.instance.Play("Damaged");
            Destroy(gameObject);
        }

        if (collision.gameObject.CompareTag("EnergyGenerator"))
        {
            energyGenerator.cantUse = true;
            Destroy(gameObject);
            print("Set cant use to true from enemy ai");
        }

    }
}
