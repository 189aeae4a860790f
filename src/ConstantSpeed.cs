/*
 * Each physics step caps the rigidbody's z velocity at MinimumSpeed.z scaled by the current game
 * speed factor, and caps its x angular velocity at MinimumRotation.x. The factor comes from
 * GameSpeedChanger at start and on re-enable, and speed-factor events update it afterwards.
 */
using UnityEngine;

public class ConstantSpeed : MonoBehaviour
{
    [Tooltip("If moving object means substracting position value rather than adding")]
    public bool InversePlusSpeed;
    public Vector3 MinimumSpeed;

    [Tooltip("If rotating object means substracting position value rather than adding")]
    public bool InversePlusRotation;
    public Vector3 MinimumRotation;
    
    private Rigidbody rb;

    private float multipler = 1;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        if (GameSpeedChanger.Instance != null)
        {
            updateSpeedFactor(1, GameSpeedChanger.Instance.TotalFactor);
        }
        
        EventManager.SubscribeToEventUpdateSpeedFactor(updateSpeedFactor);
    }
    
    
    private void OnEnable()
    {
        if (GameSpeedChanger.Instance != null)
        {
            updateSpeedFactor(1, GameSpeedChanger.Instance.TotalFactor);
        }
    }
    
    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventUpdateSpeedFactor(updateSpeedFactor);        
    }
    

    void FixedUpdate()
    {
        // The factor scales only the linear limit. With MinimumSpeed.z = -5 and factor 1.5 the cap
        // is -7.5, so a z velocity of -3 becomes -7.5.
        rb.velocity = MinMax(rb.velocity, MinimumSpeed * multipler, false);
        rb.angularVelocity = MinMax(rb.angularVelocity, MinimumRotation, true);
    }

    Vector3 MinMax(Vector3 l, Vector3 r, bool rotation = false)
    {
        if(!rotation)
            l.z = Mathf.Min(l.z, r.z);
        else
            l.x = Mathf.Min(l.x, r.x);
        
        return l;
    }

    private void updateSpeedFactor(float speedFactor, float totalFactor)
    {
        multipler = totalFactor;
    }
}
