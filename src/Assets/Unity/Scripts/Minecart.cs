/*
 * Carries a passenger to the right. An IMoveable entering the trigger is given the cart's speed,
 * and a coroutine moves the cart on each physics step until it reaches endPosition's x. The
 * coroutine then stops the passenger, disables the cart's polygon collider, and sends the
 * passenger forward unless it died on the way.
 */
using System.Collections;
using UnityEngine;

public class Minecart : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 2;
    [SerializeField] private GameObject endPosition;
    private Vector3 rightVector;
    private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();

    private void Start()
    {
        rightVector = new Vector3(1, 0, 0);
    }

    private IEnumerator Translate(GameObject passenger, IMoveable passengerMoveable)
    {
        while (transform.position.x < endPosition.transform.position.x)
        {
            transform.position += rightVector * moveSpeed * Time.fixedDeltaTime;
            yield return waitForFixedUpdate;
        }

        passengerMoveable.Stop();
        gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        // The passenger must also carry an IHurtable, because this GetComponent result is used
        // directly.
        if (!passenger.GetComponent<IHurtable>().IsDead)
        {
            passengerMoveable.MoveForward();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        IMoveable passengerMoveable = other.gameObject.GetComponent<IMoveable>();
        if (passengerMoveable != null)
        {
            passengerMoveable.Stop();
            passengerMoveable.MoveForwardWithSetSpeed(moveSpeed);
            StartCoroutine(Translate(other.gameObject, passengerMoveable));
        }
    }
}
