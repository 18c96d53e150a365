/*
 * Kills any IHurtable that enters the trigger.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.GetComponent<IHurtable>()?.Die();
    }
}
