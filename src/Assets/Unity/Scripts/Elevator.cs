/*
 * Moves an elevator between two marker objects with a passenger aboard. Entering the trigger stops
 * an IMoveable and shows the arrow children. MoveUp or MoveDown then sets the passenger's vertical
 * speed and starts a coroutine that moves the elevator on each physics step and releases the
 * passenger forward.
 */
using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 1f;
    [SerializeField] private GameObject upPosition, downPosition;
    private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();

    /// <summary>
    /// MoveUp and MoveDown read passengerMoveable, so they may only be called after this has run.
    /// </summary>
    private void PassengerIsOnElevator(GameObject passenger, IMoveable moveable)
    {
        this.passenger = passenger;
        passengerMoveable = moveable;
        ActivateArrows();
    }

    private GameObject passenger;
    private IMoveable passengerMoveable;

    private GameObject Passenger
    {
        get => passenger;
        set
        {
            passenger = value;
            if (passenger != null) { 
                ActivateArrows();
            }
            else
            {
                DeactivateArrows();
            }
        }
    }

    /// <summary>
    /// The passenger and the elevator get the same moveSpeed so that they travel together.
    /// </summary>
    public void MoveUp()
    {
        passengerMoveable.MoveUpElevator(moveSpeed);

        StartCoroutine(Translate(Vector3.up));
    }
    
    public void MoveDown()
    {
        passengerMoveable.MoveDownElevator(moveSpeed);

        StartCoroutine(Translate(Vector3.down));
    }
    
    private IEnumerator Translate(Vector3 direction)
    {
        DeactivateArrows();
        // Moves only while strictly between the markers, so an elevator that starts at or past
        // either one releases the passenger at once. For example, at speed 1 and a 0.02 s physics
        // step, it moves 0.02 units per step.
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

            PassengerIsOnElevator(other.gameObject, newPassenger);
        }
    }

    public void ActivateArrows()
    {
        transform.Find("arrowUp").gameObject.SetActive(true);
        transform.Find("arrowDown").gameObject.SetActive(true);
    }

    public void DeactivateArrows()
    {
        transform.Find("arrowUp").gameObject.SetActive(false);
        transform.Find("arrowDown").gameObject.SetActive(false);
    }
}
