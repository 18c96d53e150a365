/*
 * Runs the wolf encounter: Start pushes the follow camera's offset to 10 units, and Timmy entering
 * the trigger starts a timed cut-scene that stops him, pulls the camera in, wakes the wolf and
 * then sets both running. Wolf calls WolfIsKilled or StopRunningAnimation back when it stops.
 */
using System.Collections;
using Cinemachine;
using Harmony;
using UnityEngine;

public class WolfEvent : MonoBehaviour
{
    [SerializeField] private GameObject wolf;
    private GameObject timmyCamera;
    private Wolf wolfScript;
    private Animator animator;
    
    private MouseInput inputSystem;

    // Start is called before the first frame update
    void Start()
    {
        wolfScript = wolf.GetComponent<Wolf>();
        animator = wolf.GetComponent<Animator>();

        timmyCamera=GameObject.Find("CMvcam1");
        timmyCamera.GetComponentInChildren<CinemachineFramingTransposer>().m_TrackedObjectOffset.x=10;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == GameObject.Find("Timmy"))
        {
           StartCoroutine(WolfCutScene(other.gameObject.GetComponent<IMoveable>()));
        }
    }

    /// <summary>
    /// Timeline from entry: 1 s then offset 3, 1 s then waking animation, 1 s then wolf sound, 6 s
    /// then Timmy and wolf start together, 9 s in total.
    /// </summary>
    IEnumerator WolfCutScene(IMoveable timmyMoveable)
    {
        timmyMoveable.Stop();
        yield return new WaitForSeconds(1);
        timmyCamera.GetComponentInChildren<CinemachineFramingTransposer>().m_TrackedObjectOffset.x=3;
        yield return new WaitForSeconds(1);
        animator.SetBool(AnimatorParameters.isWakingUp, true);
        yield return new WaitForSeconds(1);
        wolf.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(6);
        timmyMoveable.MoveForward();
        animator.SetBool(AnimatorParameters.isRunning, true); 
        animator.SetBool(AnimatorParameters.isWakingUp, false);
        wolfScript.MoveForward();
    }

    public void WolfIsKilled()
    {
        // Passes IsDead, so the death animation only turns on when this follows a water death.
        animator.SetBool(AnimatorParameters.isDead, wolfScript.IsDead);
        // Restores the wider camera offset set in Start.
        timmyCamera.GetComponentInChildren<CinemachineFramingTransposer>().m_TrackedObjectOffset.x=10;
    }

    internal void StopRunningAnimation()
    {
        animator.SetBool(AnimatorParameters.isRunning, false);
    }
}
