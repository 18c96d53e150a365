/*
 * On collision, hands jumpForce to any IJump on the other object.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{
    [SerializeField] private float jumpForce;

    private void OnCollisionEnter2D(Collision2D other)
    {
        other.gameObject.GetComponent<IJump>()?.Jump(jumpForce);
    }
}
