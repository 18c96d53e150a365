/*
 * Kills any colliding object that implements IHurtable and swaps to the closed sprite; other
 * objects cause no change.
 */
using UnityEngine;

public class BearTrap : MonoBehaviour
{
    [SerializeField] private Sprite closedSprite;

    private void OnCollisionEnter2D(Collision2D other)
    {
        IHurtable hurtableObject = other.gameObject.GetComponent<IHurtable>();
        if (hurtableObject != null)
        {
            hurtableObject.Die();
            gameObject.GetComponent<SpriteRenderer>().sprite = closedSprite;
            

        }
    }
}
