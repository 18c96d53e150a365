/*
 * An IMoveable entering the trigger is stopped and given the platform's speed up or down. A
 * coroutine then moves the platform on each physics step while it lies strictly between the
 * markers, and afterwards releases the passenger forward.
 */
using UnityEngine;
using System.Collections;

public class Platform : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 1;
    [SerializeField] private GameObject upPosition, downPosition;
    [SerializeField] private Vector3 direction;
    private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();

    private IEnumerator Translate(Vector3 direction, GameObject passenger, IMoveable passengerMoveable)
    {
        while (transform.position.y < upPosition.transform.position.y && transform.position.y > downPosition.transform.position.y)
        {
            transform.position += direction * moveSpeed * Time.fixedDeltaTime;
            yield return waitForFixedUpdate;
        }

        passengerMoveable.StopObjectVerticalMovement();
        passengerMoveable.MoveForward();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        IMoveable newPassenger = other.gameObject.GetComponent<IMoveable>();
        if (newPassenger != null)
        {
            newPassenger.Stop();

            // Only the sign of direction.y reaches the passenger, while the platform moves by the
            // full direction times moveSpeed. With a y of 0, the passenger gets no vertical speed.
            if (direction.y < 0)
            {
                newPassenger.MoveDownElevator(moveSpeed);
            }
            else if (direction.y > 0)
            {
                newPassenger.MoveUpElevator(moveSpeed);
            }

            StartCoroutine(Translate(direction, other.gameObject, newPassenger));
        }
    }
}
