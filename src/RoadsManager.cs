/*
 * Scrolls two road segments by Movment each frame and, once one falls below local z -11, places it
 * zAxisDifference beyond the other, so the pair loops endlessly.
 */
using UnityEngine;

public class RoadsManager : MonoBehaviour
{
    public Transform Road1;
    public Transform Road2;

    public Vector3 Movment;

    Vector3 startPosition1;
    Vector3 startPosition2;
    float zAxisDifference;

    float maxZAxis = -11;

    // Start is called before the first frame update
    void Start()
    {
        startPosition1 = Road1.localPosition;
        startPosition2 = Road2.localPosition;
        zAxisDifference = startPosition2.z - startPosition1.z;
    }

    // Update is called once per frame
    void Update()
    {
        // Movment is added per frame, not scaled by deltaTime, so scroll speed follows the frame
        // rate; the wrap only triggers when it moves roads toward negative z.
        Road1.localPosition += Movment;
        Road2.localPosition += Movment;

        if (Road1.localPosition.z < maxZAxis)
            Road1.localPosition = Road2.localPosition + new Vector3(0, 0, zAxisDifference);

        if (Road2.localPosition.z < maxZAxis)
            Road2.localPosition = Road1.localPosition + new Vector3(0, 0, zAxisDifference);
    }
}
