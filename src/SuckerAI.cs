/*
 * An enemy that picks the nearest transformer when spawned, walks toward it, and drains it while
 * touching. It drains green energy first, and blue energy once green is gone. Touching the player
 * destroys it with a damage sound.
 */
using UnityEngine;

public class SuckerAI : MonoBehaviour
{
    public float moveSpeed = 2.5f;
    private Rigidbody2D rb;

    public Transformer target;

    public bool inTransformer;
    public float absorbEnergy = 5f;

    private Sprite previousSprite;
    bool audioPlayed;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // Squared distances rank the same as distances. Null entries are skipped, and if no
        // transformer remains, target stays null and the enemy stays still.
        float min = float.MaxValue;

        foreach (Transformer t in GameManager.instance.transformers)
        {
            if (t == null)
            {
                continue;
            }

            else if (Vector2.SqrMagnitude(transform.position - t.transform.position) < min)
            {
                min = Vector2.SqrMagnitude(transform.position - t.transform.position);
                target = t;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            Vector2 movement = target.transform.position - transform.position;
            movement.Normalize();

            // Within 1.3 units of the target's centre it stops moving and keeps draining from
            // there.
            if (Vector2.Distance(transform.position, target.transform.position) > 1.3)
            {
                rb.MovePosition((Vector2)transform.position + (movement * moveSpeed * Time.deltaTime));
            }
        }

        if(inTransformer)
        {
            previousSprite = target.currentSprite.sprite;
            target.currentSprite.sprite = target.redSprite;
               target.greenEnergySlider.value -= absorbEnergy * Time.deltaTime;

            // Once green reaches zero, the blue drain runs alongside the green one at the same
            // rate.
            if (target.greenEnergySlider.value <= 0)
            {
                target.blueEnergySlider.value -= absorbEnergy * Time.deltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Transformer"))
        {
            inTransformer = true;
            // audioPlayed limits the absorb sound to once per entry; leaving resets it.
            if(!audioPlayed)
            {
                AudioManager.instance.Play("EnemyAbsorb");
                audioPlayed = true;
            }
            
        }

        if (collision.gameObject.CompareTag("Player"))
        {
            inTransformer = false;
            audioPlayed = false;
            AudioManager.instance.Play("Damaged");

            Destroy(gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Transformer"))
        {
            // Leaving puts back the sprite saved during draining.
            target.currentSprite.sprite = previousSprite;
            audioPlayed = false;
            inTransformer = false;
        }
    }
}
