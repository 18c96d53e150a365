/*
 * Kills an IHurtable entering the trigger, skipping one already dead so that Die is not repeated.
 */
using UnityEngine;

public class KillPoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        IHurtable hurtable = other.gameObject.GetComponent<IHurtable>();
        if(hurtable != null && !hurtable.IsDead)
            hurtable.Die();
    }
}
