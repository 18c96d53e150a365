/*
 * Destroys itself when clicked or on any collision. A living IHurtable it hits dies first, and if
 * that object is also IMoveable, its gravity scale is set to 5.
 */
using UnityEngine;

public class Rock : MonoBehaviour, IClickable
{
    public void DestroyItself()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        IMoveable moveable = other.gameObject.GetComponent<IMoveable>();
        IHurtable hurtable = other.gameObject.GetComponent<IHurtable>();
        if (hurtable != null && !hurtable.IsDead)
        {
            hurtable.Die();

            if (moveable != null)
            {
                moveable.SetGravity(5);
            }
        }

        DestroyItself();
    }

    public void OnClick()
    {
        DestroyItself();
    }
}
