/*
 * Moves an object tagged Timmy to teleportPoint's x and y; assigning a Vector2 sets its z to 0.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    [SerializeField] private Transform teleportPoint;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Timmy"))
        {
            collision.transform.position = new Vector2(teleportPoint.position.x, teleportPoint.position.y);

        }
    }

}
