using System.Numerics;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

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
