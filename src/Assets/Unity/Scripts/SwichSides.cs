/*
 * Turns Timmy around on entering the trigger by negating his speeds and toggling his sprite's
 * horizontal flip, so each later pass reverses him again.
 */
using UnityEngine;

public class SwichSides : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Timmy"))
        {
            other.gameObject.GetComponent<Timmy>().SwichSides();
            SpriteRenderer spriteRenderer = other.gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer.flipX)
            {
                spriteRenderer.flipX = false;
            }
            else
            {
                spriteRenderer.flipX = true;
            }
        }
    }
}
