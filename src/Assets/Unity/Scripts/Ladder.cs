/*
 * Moves a colliding IMoveable up or down by ladderUp and sends it forward when contact ends. On an
 * up ladder, the first exit swaps the capsule collider for the box collider and sets justExited,
 * which blocks any later climb.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    [SerializeField] private bool ladderUp;
    [SerializeField] private float ladderSpeed = 1;
    private bool justExited;

    private void OnCollisionEnter2D(Collision2D other)
    {
        IMoveable passenger = other.gameObject.GetComponent<IMoveable>();

        if (passenger != null)
        {
            // Down ladders accept every contact; up ladders accept contacts only until the first
            // exit.
            if ((ladderUp && !justExited) || !ladderUp)
            {
                passenger.Stop();
                if (ladderUp)
                {
                    passenger.MoveUpLadder(ladderSpeed);
                }
                else
                {
                    passenger.MoveDownLadder(ladderSpeed);
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        IMoveable passenger = other.gameObject.GetComponent<IMoveable>();

        if (passenger != null)
        {
            if (ladderUp)
            {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<CapsuleCollider2D>().enabled = false;
            }

            // On exit, the passenger's vertical motion is cleared before MoveForward restores
            // walking speed and gravity.
            passenger.StopObjectVerticalMovement();
            passenger.MoveForward();

            justExited = true;
        }
    }
}
