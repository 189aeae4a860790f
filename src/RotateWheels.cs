/*
 * Spins every listed wheel about its local axes by Rotation degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

public class RotateWheels : MonoBehaviour
{
    public Vector3 Rotation;
    public Transform[] Wheels;

    // Update is called once per frame
    void Update()
    {
        foreach (Transform currentWheel in Wheels)
        {
            currentWheel.Rotate(Rotation * Time.deltaTime, Space.Self);
        }
    }
}
