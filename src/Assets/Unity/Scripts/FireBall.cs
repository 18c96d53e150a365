/*
 * Launches straight up at 10 units per second and kills any IHurtable it touches. It destroys
 * itself only on hitting the Ground layer.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 10);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.GetComponent<IHurtable>()?.Die();

        if (other.gameObject.layer == LayerMask.NameToLayer("Ground"))
            Destroy(gameObject);
    }
}
