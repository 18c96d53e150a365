/*
 * Cuts an IMoveable's speed by 2.5 while it is inside, and restores normal forward movement on
 * exit.
 */
using UnityEngine;

public class SlowingVegetation : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.GetComponent<IMoveable>()?.SlowDown(2.5f);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        other.gameObject.GetComponent<IMoveable>()?.MoveForward();
    }
}
