/*
 * Holds the rock static until an IHurtable enters its trigger, then hands it to physics so it
 * rolls. Any IHurtable it collides with dies. The body is cached in Awake so that Start and the
 * callbacks can use it.
 */
using UnityEngine;

public class RollingRock : MonoBehaviour
{
    private Rigidbody2D rb;
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start() {
        rb.bodyType = RigidbodyType2D.Static;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Start Rolling after the Player reaches the trigger
        if (other.gameObject.GetComponent<IHurtable>() != null)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        IHurtable hurtable = other.gameObject.GetComponent<IHurtable>();
        if (hurtable != null)
        {
            hurtable.Die();
        }
    }
}
