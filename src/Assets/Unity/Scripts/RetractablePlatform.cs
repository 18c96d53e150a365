/*
 * Clamps the object's x each frame to a band fixed at start around its starting position. For
 * example, starting at x 3 with a right limit of 2 and a left limit of 1, it stays within 1 to 5.
 */
using UnityEngine;


public class RetractablePlatform : MonoBehaviour
{
    [SerializeField] private float XRightDiferenceLimit;
    [SerializeField] private float XLeftDiferenceLimit;
    private Vector2 maxRightPosition;
    private Vector2 maxLeftPosition;
    // Start is called before the first frame update
    void Start()
    {
        Vector2 position = transform.position;
        
        maxRightPosition = new Vector2(position.x + XRightDiferenceLimit, position.y);
        maxLeftPosition = new Vector2(position.x - XLeftDiferenceLimit, position.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x > maxRightPosition.x)
        {
            // Snapping to the stored point also resets y to the starting height and z to 0.
            transform.position = maxRightPosition;
        }

        if (transform.position.x < maxLeftPosition.x)
        {
            transform.position = maxLeftPosition;
        }

    }
}
