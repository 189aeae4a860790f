// Stand-in for Cinemachine: virtual cameras, brain and impulse source as plain state holders.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public Transform LookAt;
    }

    public class CinemachineBrain : MonoBehaviour { }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour { }

    public class CinemachineTrackedDolly : MonoBehaviour { }

    // Counts the impulses it was asked for and keeps the last velocity.
    public class CinemachineImpulseSource : MonoBehaviour
    {
        public int impulseCount;
        public Vector3 lastVelocity;

        public void GenerateImpulse() => GenerateImpulse(Vector3.down);

        public void GenerateImpulse(Vector3 velocity)
        {
            impulseCount++;
            lastVelocity = velocity;
        }
    }
}
