/*
 * Moves an object toward a Transform at a fixed speed once Launch is called, optionally facing it
 * each frame, and calls Explode on the IExplodable in its parents once within half a unit. The
 * active flag gates Update, so nothing moves before Launch and movement stops after the hit until
 * the next Launch.
 */
using UnityEngine;

public class LaserAutoAim : MonoBehaviour
{
    [SerializeField] private bool rotateTowardsTarget;

    private Transform target;

    private bool active;

    private float speed;

    private void Awake()
    {
        active = false;
    }

    public void Launch(Vector3 startPos, Transform target, float speed)
    {
        transform.position = startPos;
        this.target = target;
        this.speed = speed;


        // Move laser to init position and rotation
        if (rotateTowardsTarget)
        {
            var targetRotation = Quaternion.LookRotation(target.position - transform.position);
            // Lerp with t of 1 yields the target rotation itself, so the object snaps to face the
            // target.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 1);
        }


        active = true;
    }

    private void Update()
    {
        float requiredMovementInLastComputation = speed * Time.deltaTime;


        if (active)
        {
            // Rotate the laser
            if (rotateTowardsTarget)
            {
                var targetRotation = Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 1);
            }


            // Move laser to target position
            transform.position = Vector3.MoveTowards(transform.position,
                target.position, requiredMovementInLastComputation);


            // Check for collision with target - no layer check since it is impossible to shoot at something else
            float distanceFromTarget = Vector3.Magnitude(target.position - transform.position);
            // MoveTowards never overshoots, so the gap closes exactly; at speed 10 and 0.02 s per
            // frame each step covers 0.2 units.
            if (distanceFromTarget < .5f)
            {
                active = false;
                GetComponentInParent<IExplodable>().Explode(target, true);
            }
        }
    }
}
