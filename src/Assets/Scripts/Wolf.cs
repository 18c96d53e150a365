/*
 * A chasing enemy moved by setting its transform every physics step: speed is 0 until MoveForward,
 * and a downward ray in front decides vertical movement on slopes. It kills Timmy on contact,
 * destroys other rigidbody objects it hits except BridgeLong and is slowed briefly for each, and
 * stops when it drowns through DieByWater or when the death channel reports Timmy dead. Stop
 * reports to WolfEvent, which plays the death or idle animation.
 */
using System.Collections;
using Harmony;
using UnityEngine;

public class Wolf : MonoBehaviour, IMoveable, IHurtable
{
    private float maximumSpeed = 7.85f;
    private float upSlopeSpeed = 10f;
    private float currentSpeed;
    private float verticalMovement;
    
    public bool IsDead { get; private set; }
    private bool timmyIsDead;
    
    private WolfEvent wolfEventScript;
    
    void Start()
    {
        wolfEventScript=GameObject.Find("WolfEventTrigger").GetComponent<WolfEvent>();
        currentSpeed = 0;
        
        Finder.TimmyDeathEventChannel.OnDeath += TimmyDied;
    }
    
    private void OnDestroy()
    {
        Finder.TimmyDeathEventChannel.OnDeath -= TimmyDied;
    }
    
    void FixedUpdate()
    {    
        Move();
    }

	private void Move()
    {
        CheckGround();
        // Time.deltaTime inside FixedUpdate is the fixed step, so at 0.02 s and full speed the
        // wolf moves 7.85 × 0.02 ≈ 0.157 units per step.
        transform.position += new Vector3(currentSpeed * Time.deltaTime, verticalMovement * Time.deltaTime, 0f);
    }

    
    public bool CheckGround()
    {
        Vector2 direction = Vector2.down;
        Bounds bounds = GetComponent<CapsuleCollider2D>().bounds;
        float distance = 0.2f;
        
        // The ray starts 0.5 units ahead of the collider centre and reaches half its height plus
        // 0.2, so it samples the ground just in front; the mask excludes the Water layer.
        Vector2 rayOriginPosition = new Vector2(bounds.center.x + 0.5f, bounds.center.y);
        RaycastHit2D groundRay = Physics2D.Raycast(rayOriginPosition, direction, bounds.extents.y + distance, ~Layers.Water);

        // Flat ground gives 90°, ground rising ahead gives a normal tilted back at 135°, and
        // falling ground gives 45°; with no hit the normal is zero and the angle is 0, so vertical
        // movement is 0.
        CheckSlope(Vector2.Angle(groundRay.normal,Vector2.right));

        return groundRay.collider != null;
    }

    private void CheckSlope(float slopeAngle)
    {
        // Exact comparisons: only slopes giving exactly 135° or 45° add vertical movement, so a
        // 30° slope gives none.
        if (slopeAngle == 135)
        {
            verticalMovement = upSlopeSpeed;
        }
        
        else if(slopeAngle == 45)
        {
            verticalMovement = -maximumSpeed;
        }
        else
        {
            verticalMovement = 0;
        }

    }
    /// <summary>
    /// Speed always drops to 0; IsDead decides between the death animation and just stopping the
    /// run animation.
    /// </summary>
    public void Stop()
    {
        currentSpeed = 0;
        if (IsDead)
        {
            wolfEventScript.WolfIsKilled();
        }
        else
        {
            wolfEventScript.StopRunningAnimation();
        }
    }
    public void MoveForward()
    {
        currentSpeed = maximumSpeed;
    }
    public void SlowDown(float value)
    {
        currentSpeed -= value;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Timmy is matched by a name lookup, and the return keeps him from being destroyed below.
        if (other.gameObject == GameObject.Find("Timmy"))
        {
            other.gameObject.GetComponent<IHurtable>().Die();
            return;
        }
        
        if (other.gameObject.GetComponent<Rigidbody2D>() != null && other.gameObject != GameObject.Find("BridgeLong"))
        {
            if(other.gameObject.layer == LayerMask.NameToLayer("Dragged")){
                other.gameObject.layer = LayerMask.NameToLayer("Draggable");
            }
            Destroy(other.gameObject);
            // Each hit slows by 1.3 for 0.8 s; hits overlap additively, e.g. two hits give 7.85 −
            // 2.6 = 5.25, and the first timer to finish restores full speed.
            StartCoroutine(SlowWolf(1.3f));
        }
    }
    
    private IEnumerator SlowWolf(float slowValue)
    {
        SlowDown(slowValue);
        yield return new WaitForSeconds(0.8f);
        // Speed is not restored if the wolf drowned or Timmy died during the wait.
        if (!IsDead&&!timmyIsDead)
        {
            MoveForward();
        }
    }
    
    /// <summary>
    /// The frozen flag is not read; any call kills the wolf.
    /// </summary>
    public void DieByWater(bool frozen)
    {
        IsDead = true;
        Stop();
    }

    /// <summary>
    /// Empty, so IHurtable sources such as the bear trap do not kill the wolf.
    /// </summary>
    public void Die()
    {
    }

    /// <summary>
    /// timmyIsDead also keeps a pending SlowWolf from restarting the wolf.
    /// </summary>
    private void TimmyDied()
    {
        timmyIsDead = true;
        Stop();
    }

    #region UnusedMethods

    public void SetGravity(float value)
    {
    }

    public void MoveForwardWithSetSpeed(float horizontalSpeed)
    {
    }

    public void MoveUpLadder(float verticalSpeed)
    {
    }

    public void MoveDownLadder(float verticalSpeed)
    {
    }

    public void MoveUpElevator(float verticalSpeed)
    {
    }

    public void MoveDownElevator(float verticalSpeed)
    {
    }

    public void StopObjectVerticalMovement()
    {
    }


    #endregion
}
