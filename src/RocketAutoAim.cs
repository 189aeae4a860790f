/*
 * Moves a launched projectile toward its target at constant speed. Once within 0.5 units it stops,
 * calls Explode on the first IExplodable on this object or its parents, and parks itself at
 * (100,100,100).
 */
using UnityEngine;

public class RocketAutoAim : MonoBehaviour
{
    [SerializeField]
    private bool rotateTowardsTarget;

    private Transform target = null;
    private bool active;
    private float speed = 0;
    private bool moveTargetAway = true;

    public void Launch(Vector3 startPos, Transform target, float speed, bool moveTargetAway = true)
    {
        transform.position = startPos;
        this.target = target;
        this.speed = speed;
        this.moveTargetAway = moveTargetAway;
        active = true;
    }

    private void Update()
    {
        // Speed is in units per second; at speed 20 and a 0.02 s frame the rocket moves 0.4 units.
        float moveStep = speed * Time.deltaTime;
        if (active)
        {
            if (rotateTowardsTarget)
            {
                var targetRotation = Quaternion.LookRotation(target.position - transform.position);
                // Lerp with t = 1 snaps straight to the target rotation, and the fixed 90 degree
                // turn about y and z is added on top every frame.
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 1f);
                transform.Rotate(new Vector3(0, 90, 90));
            }

            transform.position = Vector3.MoveTowards(transform.position, target.position, moveStep);
            float distance = Vector3.Magnitude(target.position - transform.position);
            if (distance < 0.5f)
            {
                active = false;
                GetComponentInParent<IExplodable>().Explode(target, moveTargetAway);
                transform.position = new Vector3(100, 100, 100);
            }
        }
    }
}
