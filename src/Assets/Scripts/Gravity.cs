/*
 * Flips the global 2D gravity between down and up from a bound key or the UI button, keeping
 * Timmy's movement mode and the button sprite in step. Awake exposes the component as Instance;
 * Start resets gravity downward because Physics2D.gravity is a global setting, not scene state.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Gravity : MonoBehaviour
{
    [SerializeField] private InputAction gravityKey;
    
    /// <summary>
    /// True while gravity points up; toggled only by accepted presses.
    /// </summary>
    private bool isUp = false;
    private Vector3 initialGravity = new Vector3(0, -10, 0);
    private Timmy timmy;

    public static Gravity Instance { get; private set; }

    void Start()
    {
        this.timmy = GameObject.FindGameObjectWithTag("Timmy").GetComponent<Timmy>();
        
        Physics2D.gravity = initialGravity;

        this.timmy.SetGravityMovement(false);
    }

    private void Awake()
    {
        Instance = this;
    }
    
    private void OnEnable()
    {
        this.gravityKey.Enable();
        gravityKey.performed += GravityKeyPressed;
    }

    private void OnDisable()
    {
        this.gravityKey.performed -= GravityKeyPressed;
        gravityKey.Disable();
    }

    private void GravityKeyPressed(InputAction.CallbackContext context)
    {
        GravityButtonClicked();
    }
    
    public void GravityButtonClicked()
    {
        // A flip is only accepted while Timmy is grounded and alive; otherwise nothing changes,
        // the sprite included.
        if (this.timmy.CheckGround() && !timmy.IsDead)
        {
            isUp = !isUp;     
            
            if(isUp)
            {
                Physics2D.gravity = new Vector3(0, 10, 0);
                this.timmy.SetGravityMovement(true);
            }
            else if(!isUp)
            {
                Physics2D.gravity = initialGravity;
                this.timmy.SetGravityMovement(false);
            }
            
            // Called only on accepted flips, so the sprite's own toggle stays matched with isUp.
            gameObject.GetComponent<GravityButtonSpriteChange>().GravityButtonClicked();
        }
    }
}
