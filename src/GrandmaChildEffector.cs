using UnityEngine;
using RootMotion.FinalIK;

public class GrandmaChildEffector : MonoBehaviour
{
    public Transform rightHandTarget;
    public Transform leftHandTarget;

    public float speed = 10f;
    public float crossFade;

    private Quaternion rightHandRotation;
    private Quaternion leftHandRotation;

    FullBodyBipedIK characterIK;

    void Start()
    {
        // The FullBodyBipedIK must be on this same GameObject, because LateUpdate uses it every
        // frame.
        characterIK = GetComponent<FullBodyBipedIK>();
    }

    /// <summary>
    /// Runs after Update and animation each frame, copying only the targets' world positions, not
    /// their rotations, into the two hand effectors.
    /// </summary>
    void LateUpdate()
    {
        characterIK.solver.rightHandEffector.position = rightHandTarget.position;
        characterIK.solver.leftHandEffector.position = leftHandTarget.position;
    }
}
