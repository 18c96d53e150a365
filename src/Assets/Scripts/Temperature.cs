/*
 * Toggles the water state from a bound key or the water button: each call flips isFrozen,
 * publishes on the water-state channel and toggles the button sprite.
 */
using Harmony;
using UnityEngine;
using UnityEngine.InputSystem;

public class Temperature : MonoBehaviour
{
    [SerializeField] private InputAction temperatureKey;
    
    private bool isFrozen = false;

    private void OnEnable()
    {
        temperatureKey.Enable();
        temperatureKey.performed += TemperatureKeyPressed;
    }

    private void OnDisable()
    {
        temperatureKey.performed -= TemperatureKeyPressed;
        temperatureKey.Disable();
    }
    
    private void TemperatureKeyPressed(InputAction.CallbackContext context)
    {
        WaterButtonClicked();
    }
    
    public void WaterButtonClicked()
    {
       isFrozen = !isFrozen;
       // The channel carries no payload, so listeners must track the frozen state themselves.
       Finder.WaterStateChangedEventChannel.Publish();
       gameObject.GetComponent<WaterButtonSpriteChange>().WaterButtonClicked();
    }
}
