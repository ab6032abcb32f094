/*
 * Turns a room's virtual camera on while the player is inside and off when the player leaves.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public GameObject virtualCam;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's non-trigger collider counts, so a trigger collider on the player
        // doesn't toggle the camera.
        if (collision.gameObject.CompareTag("Player") && !collision.isTrigger)
        {
             virtualCam.SetActive(true);
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !collision.isTrigger)
        {
            virtualCam.SetActive(false);
        }
    }
}
