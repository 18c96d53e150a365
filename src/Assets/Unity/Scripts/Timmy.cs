/*
 * Drives the player character. On each physics step, Move advances it horizontally at
 * currentSpeed, plus vertical speed from slopes and from carrying objects; it also starts a fall
 * check on leaving the ground and applies a pending jump. Friction and animator flags are then
 * updated. Level objects call the IMoveable, IHurtable and IJump methods to stop, climb, ride,
 * slow, turn or kill it, and MoveForward restores normal walking.
 */
using System.Collections;
using UnityEngine;

public class Timmy : MonoBehaviour, IHurtable, IMoveable, IJump
{
    [SerializeField] private float timmySpeed = 2f;
    [SerializeField] private float fallDamageDistance = 5f;
    [SerializeField] private float distanceToBeGrounded = 0.2f;
    [SerializeField] private float currentSpeed;
    [SerializeField] private PhysicsMaterial2D timmyPhysics;
    [SerializeField] private PhysicsMaterial2D noFrictionPhysics;
    private Rigidbody2D rb;
    private Animator animator;
    private float verticalMovement = 0f;
    private float objectVerticalMovement = 0f;
    private float initialGravity;
    public bool IsDead { get; private set; }
    private bool isMoving = true, isGrounded = true;
    private Wolf wolfScript;
    private bool isClimbing;
    private bool gravityIsInversed;
    private bool isInWater;
    private bool isInMoss;
    private bool isInBush;
    private float currentJumpForce = 0f;

    private const float GravityScaleOnGround = 1f;
    private const int UpHillAngle = 135;
    private const int DownHillAngle = 45;

    private void Start()
    {
        // Sets world gravity for every 2D physics body, not just this one.
        Physics2D.gravity = new Vector3(0f, -10f, 0f);
        currentSpeed = timmySpeed;
        rb = GetComponent<Rigidbody2D>();
        initialGravity = rb.gravityScale;
        animator = GetComponent<Animator>();
        currentJumpForce = 0;
    }

    private void Move()
    {
        // Comparing the previous and new ground states catches the one step where the character
        // leaves the ground, so each takeoff starts one fall routine.
        bool wasGrounded = isGrounded;
        isGrounded = CheckGround();

        if (wasGrounded && !isGrounded)
        {
            StartCoroutine(FallingRoutine());
        }

        // Position moves directly rather than through velocity. For example, a speed of 2 at a
        // 0.02 s step moves 0.04 units right, and on a 135-degree slope verticalMovement adds the
        // same amount up.
        transform.position += new Vector3(currentSpeed * Time.deltaTime,
            (verticalMovement + objectVerticalMovement) * Time.deltaTime);

        // If args "IsDead" prevent the player from jumping again, if he hits a spike or a enemy while in the air, he will die when he hits the ground
        if (currentJumpForce != 0 && isGrounded && !IsDead)
        {
            // Animate runs after Move in the same step and clears the force once grounded, so a
            // jump from the ground adds its force only once.
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y + currentJumpForce);
        }
    }

    private void HandleWallCollisions()
    {
        CapsuleCollider2D collider = gameObject.GetComponent<CapsuleCollider2D>();
        if (!isGrounded)
        {
            collider.sharedMaterial = noFrictionPhysics;
            rb.sharedMaterial = noFrictionPhysics;
        }
        else
        {
            collider.sharedMaterial = timmyPhysics;
            rb.sharedMaterial = timmyPhysics;
        }
    }

    private void FixedUpdate()
    {
        Move();
        HandleWallCollisions();
        Animate();
    }

    public void Jump(float force)
    {
        // If it has any jump force, then it is "jumping" already and the player cannot jump again in the air
        if (currentJumpForce == 0)
        {
            currentJumpForce = force;
        }
    }

    /// <summary>
    /// True flips the character with a 180-degree turn about x. CheckGround and FallingRoutine then
    /// treat up as down.
    /// </summary>
    public void SetGravityMovement(bool newDirection)
    {
        gravityIsInversed = newDirection;
        if (gravityIsInversed)
            transform.rotation = Quaternion.Euler(180f, 0f, 0f);
        else
            transform.rotation = Quaternion.identity;
    }

    public bool CheckGround()
    {
        Vector2 direction = gravityIsInversed ? Vector2.up : Vector2.down;

        Bounds colliderBounds = GetComponent<Collider2D>().bounds;

        // The Water and Moss layers are excluded from the ray by inverting this mask, so they
        // never count as ground.
        var mask= Harmony.Layers.Water | 1 << LayerMask.NameToLayer("Moss");

        // Shoot a ray from the player to try to colide to the ground
        RaycastHit2D raycastHit =
            Physics2D.Raycast(transform.position, direction, colliderBounds.extents.y + distanceToBeGrounded, ~mask);

        // The normal's angle from the right axis names the slope. On flat ground it is 90, so
        // verticalMovement becomes 0.
        var angle = Vector2.Angle(raycastHit.normal, Vector2.right);
        CheckSlope(angle);


        // If true, the ray colided to the ground, if false it the player is on the air
        return raycastHit.collider != null;
    }

    private void CheckSlope(float slopeAngle)
    {
        // Angles must match exactly, so a 134-degree normal counts as flat. Using timmySpeed makes
        // the vertical speed on a 45-degree slope equal to the horizontal speed.
        if (slopeAngle == UpHillAngle)
        {
            verticalMovement = timmySpeed;
        }
        else if (slopeAngle == DownHillAngle)
        {
            verticalMovement = -timmySpeed;
        }
        else
        {
            verticalMovement = 0;
        }
    }

    private void Animate()
    {
        // Once dead, only isDead is set, so the jumping flag and jump force stay as they were.
        if (IsDead)
        {
            animator.SetBool(Harmony.AnimatorParameters.isDead, IsDead);
        }
        else if (isGrounded || isClimbing)
        {
            animator.SetBool(Harmony.AnimatorParameters.isJumping, false);
            currentJumpForce = 0f;
        }
        else
        {
            animator.SetBool(Harmony.AnimatorParameters.isJumping, true);
        }

        animator.SetBool(Harmony.AnimatorParameters.isMoving, isMoving);
        animator.SetBool(Harmony.AnimatorParameters.isClimbing, isClimbing);
    }

    /// <summary>
    /// Unlike DieByWater, this also switches to the Dead layer. Both stop the character, play its
    /// sound and publish the death event.
    /// </summary>
    public void Die()
    {
        IsDead = true;
        gameObject.layer = LayerMask.NameToLayer("Dead");
        currentSpeed = 0f;
        gameObject.GetComponent<AudioSource>().Play();
        Harmony.Finder.TimmyDeathEventChannel.Publish();
    }

    public void DieByWater(bool frozen)
    {
        IsDead = true;
        currentSpeed = 0f;
        gameObject.GetComponent<AudioSource>().Play();
        Harmony.Finder.TimmyDeathEventChannel.Publish();
    }

    /// <summary>
    /// Leaves gravity and vertical movement untouched. Callers then set those, and MoveForward
    /// later restores speed and gravity.
    /// </summary>
    public void Stop()
    {
        currentSpeed = 0f;
        isMoving = false;
    }

    public void StopObjectVerticalMovement()
    {
        objectVerticalMovement = 0f;
    }

    public void MoveForward()
    {
        currentSpeed = timmySpeed;
        isClimbing = false;
        isMoving = true;
        rb.gravityScale = initialGravity;
    }

    public void MoveUpLadder(float verticalSpeed)
    {
        rb.velocity = new Vector3(0f, 0, 0); //Make Timmy stop falling
        objectVerticalMovement = verticalSpeed;
        // Zero gravity keeps the body from falling while objectVerticalMovement carries it;
        // MoveForward restores the starting scale.
        rb.gravityScale = 0f;
        isClimbing = true;
    }

    public void MoveDownLadder(float verticalSpeed)
    {
        rb.velocity = new Vector3(0f, 0, 0); //Make Timmy stop falling
        objectVerticalMovement = -verticalSpeed;
        rb.gravityScale = 0f;
        isClimbing = true;
    }

    public void MoveUpElevator(float verticalSpeed) 
    {
        objectVerticalMovement = verticalSpeed;
        rb.gravityScale = 0f;
    }

    public void MoveDownElevator(float verticalSpeed)
    {
        objectVerticalMovement = -verticalSpeed;
        rb.gravityScale = 0f;
    }

    public void MoveForwardWithSetSpeed(float horizontalSpeed)
    {
        currentSpeed = horizontalSpeed;
        rb.gravityScale = 0f;
    }

    public void SwichSides()
    {
        // Both are negated so that MoveForward later resumes in the new direction; for example, 2
        // becomes -2.
        currentSpeed *= -1;
        timmySpeed *= -1;
    }

    public void SlowDown(float value)
    {
        if (!IsDead)
        {
            // Subtracting in the sign of timmySpeed reduces speed whichever way the character
            // faces. For example, 2 with a value of 2.5 becomes -0.5.
            currentSpeed -= Mathf.Sign(timmySpeed) * value;
        }
    }

    public void SetGravity(float value)
    {
        gameObject.GetComponent<Rigidbody2D>().gravityScale = value;
        // A scale below 1 marks the character as in water, which spares it from fall death.
        isInWater = value < 1;
    }

    public void SetMoss(bool inMoss)
    {
        isInMoss = inMoss;
    }
    public void SetBushes(bool inBush)
    {
        isInBush = inBush;
    }
    private IEnumerator FallingRoutine()
    {
        // Polls every frame until the physics step reports ground again, then compares heights.
        // For example, dropping from y 8 to y 2 is a fall of 6, which kills at the default of 5.
        Vector3 startingPosition = transform.position;
        do
        {
            yield return null;
        }
        while (!isGrounded);

        Vector3 endPosition = transform.position;
        if (!isInWater && !isInBush)
        {
            var distance = Mathf.Abs(startingPosition.y - endPosition.y);
            var wentDown = startingPosition.y > endPosition.y;
            // A fall counts only in the current gravity direction: downward normally, upward when
            // inverted. Moss, water and bushes prevent the death.
            if ((wentDown && !gravityIsInversed || !wentDown && gravityIsInversed) && distance >= fallDamageDistance && !isInMoss)
            {
                Die();
            }
        }
    }
}
