/*
 * Kills any IHurtable that enters the trigger through its water death, passing false.
 */
using UnityEngine;

public class DeepWater : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        other.GetComponent<IHurtable>()?.DieByWater(false);
    }
}
