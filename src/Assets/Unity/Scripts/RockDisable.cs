/*
 * Freezes the object named RollingRock by making its body static when it enters this trigger.
 */
using UnityEngine;

public class RockDisable : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == GameObject.Find("RollingRock"))
        {
            other.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
    }
}
