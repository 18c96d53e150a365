/*
 * Carries a passenger along a swinging branch. When an IMoveable enters the trigger, it is
 * stopped, and a coroutine pins it to the branch's Grip child on every physics step, then releases
 * it moving forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Swing : MonoBehaviour
{
    private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
    [SerializeField] private GameObject maxDistance; 

    private  void OnTriggerEnter2D(Collider2D other)
    {
        IMoveable passengerMoveable = other.gameObject.GetComponent<IMoveable>();
        if (passengerMoveable != null)
        {
            gameObject.layer = LayerMask.NameToLayer("Swinging");
                       
            StartCoroutine(SwingBranch(other.gameObject, passengerMoveable));
        }
    }

    IEnumerator SwingBranch(GameObject passenger, IMoveable passengerMoveable)
    {
        passengerMoveable.Stop();
        // The loop ends only once the passenger's x reaches maxDistance, so Grip has to be carried
        // past that marker for the passenger to be let go.
        while (passenger.transform.position.x < maxDistance.transform.position.x)
        {
            passenger.transform.position = this.transform.Find("Grip").transform.position;
            yield return waitForFixedUpdate;
        }
        passenger.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
        passengerMoveable.MoveForward();
        this.gameObject.layer = LayerMask.NameToLayer("Draggable");
    }
}
