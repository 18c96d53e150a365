/*
 * Drives mouse interaction: each frame, outside pause and while inputs are enabled, a ray from the
 * cursor finds the collider under it, sets the cursor texture by its layer and raises the Light2D
 * of a hovered object. A click on a Draggable object starts DragUpdate, which moves it to the
 * Dragged layer and steers its Rigidbody2D toward the cursor every physics step until release; a
 * click on a Clickable object calls its IClickable.OnClick. Hover updates are suspended during a
 * drag, and pause is detected by Time.timeScale being 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;

public class MouseInput : MonoBehaviour
{
    [Header("Curseurs")]
    [SerializeField] private Texture2D normalArrow;
    [SerializeField] private Texture2D clickableArrow;
    [SerializeField] private Texture2D draggableArrow;
    
    /// <summary>
    /// Turns the cursor-to-object offset into velocity: with 100, an offset of 0.05 units gives 5
    /// units per second.
    /// </summary>
    [SerializeField] private float mouseDragPhysicsSpeed = 100f;
    [SerializeField] private InputAction mouseHover;
    [SerializeField] private InputAction mouseClick;
    [SerializeField] private Vector2 cursorHotspot;

    private Camera mainCamera;
    private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
    private bool cursorIsDragging;
    private bool gameIsPaused;
    /// <summary>
    /// Last collider whose Light2D was set by HandleLight; it is dimmed to MinLight when the cursor
    /// is no longer on it.
    /// </summary>
    private Collider2D objectLight;
    /// <summary>
    /// When false, both hover updates and clicks are ignored.
    /// </summary>
    private bool inputsEnabled = true;
    
    // Luminosité
    const float MaxLight = 1f;
    const float MinLight = .01f;
    
    private void OnEnable()
    {
        mouseClick.Enable();
        mouseClick.performed += MousePressed;
    }

    private void OnDisable()
    {
        mouseClick.performed -= MousePressed;
        mouseClick.Disable();
    }

    private void Awake()
    {
        mainCamera = Camera.main;
    }

    void Start()
    {
        Cursor.SetCursor(normalArrow, cursorHotspot, CursorMode.Auto);
        cursorIsDragging = false;
    }

    void Update()
    {       
        // Check si le jeu est en pause
        gameIsPaused = Time.timeScale == 0; // Est en pause si le timeScale est à 0
        
        // Check si le cursor est entrain de drag un objet et 
        if(!cursorIsDragging && !gameIsPaused && inputsEnabled)
        {
            UpdateCursor();
        }
    }

    private void UpdateCursor()
    {
        // GetRayIntersection tests 2D colliders along the camera ray through the cursor's screen
        // position.
        RaycastHit2D rayHit = Physics2D.GetRayIntersection(mainCamera.ScreenPointToRay(Mouse.current.position.ReadValue()));
        
        if(rayHit.collider != null && rayHit.collider.gameObject.layer == LayerMask.NameToLayer("Draggable"))
        {
            HandleLight(rayHit.collider, MaxLight);
            Cursor.SetCursor(draggableArrow, cursorHotspot, CursorMode.Auto);
        }
        else if(rayHit.collider != null && rayHit.collider.gameObject.layer == LayerMask.NameToLayer("Clickable"))
        {
            HandleLight(rayHit.collider, MaxLight);
            Cursor.SetCursor(clickableArrow, cursorHotspot, CursorMode.Auto);
        }
        else
        {
            // objectLight is not cleared after dimming, so while the cursor is over nothing
            // lightable it is set to MinLight again each frame.
            if(objectLight != null && rayHit.collider != objectLight){
                HandleLight(objectLight, MinLight);
                Cursor.SetCursor(normalArrow, cursorHotspot, CursorMode.Auto);
            }else{
                Cursor.SetCursor(normalArrow, cursorHotspot, CursorMode.Auto);
            }
        }
    }

    private void HandleLight(Collider2D objectToLight, float intensity)
    {
        // Objects without a Light2D are never stored, so objectLight only refers to colliders that
        // carry one.
        if(objectToLight.GetComponent<Light2D>() != null){
            objectLight = objectToLight;
            objectLight.GetComponent<Light2D>().intensity = intensity;
        }
    }

    private void MousePressed(InputAction.CallbackContext context)
    {
        
        if(!gameIsPaused && inputsEnabled)
        {
            RaycastHit2D rayHit = Physics2D.GetRayIntersection(mainCamera.ScreenPointToRay(Mouse.current.position.ReadValue()));
            if(rayHit.collider != null && rayHit.collider.gameObject.layer == LayerMask.NameToLayer("Draggable"))
            {
                StartCoroutine(DragUpdate(rayHit.collider.gameObject));
            }else if(rayHit.collider != null && rayHit.collider.gameObject.layer == LayerMask.NameToLayer("Clickable"))
            {
                IClickable clickableScript = rayHit.collider.gameObject.GetComponent<IClickable>();
                clickableScript?.OnClick();
            }
        }
    }
    
    private IEnumerator DragUpdate(GameObject clickedObject)
    {
        // The target point is taken on the cursor ray at this grab-time distance, so the object
        // keeps its depth while following the mouse.
        float initialDistance = Vector3.Distance(clickedObject.transform.position, mainCamera.transform.position);
        
        // rb may be null; such an object still changes layer but is not moved.
        clickedObject.TryGetComponent<Rigidbody2D>(out var rb);
        
        clickedObject.layer = LayerMask.NameToLayer("Dragged");
        cursorIsDragging = true;
        
        // A nonzero click value means the button is still held; the loop also ends if another
        // script moves the object off the Dragged layer.
        while(mouseClick.ReadValue<float>() != 0 && clickedObject.layer == LayerMask.NameToLayer("Dragged"))
        {
            Ray ray = mainCamera.ScreenPointToRay(Mouse.current.position.ReadValue());

            if (rb != null)
            {
                Vector3 direction = ray.GetPoint(initialDistance) - clickedObject.transform.position;
                rb.velocity = direction * mouseDragPhysicsSpeed;
            }
            // Waiting for the fixed step keeps velocity changes in step with physics; the wait
            // object is cached so no new one is allocated per step.
            yield return waitForFixedUpdate;
        }
        
        clickedObject.layer = LayerMask.NameToLayer("Draggable");
        cursorIsDragging = false;
        if (rb != null)
        {
            // Zeroing velocity on release keeps the object from carrying on with its last drag
            // velocity.
            rb.velocity = new Vector2(0, 0);
        }
    }

    public void EnableInputs()
    {
        this.inputsEnabled = true;
    }

    public void DisableInputs()
    {
        this.inputsEnabled = false;
    }
}
