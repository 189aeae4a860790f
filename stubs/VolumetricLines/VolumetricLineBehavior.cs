// Stand-in for Volumetric Lines (VolumetricLines): a line's end point and colour as plain state.
using UnityEngine;

namespace VolumetricLines
{
    public class VolumetricLineBehavior : MonoBehaviour
    {
        public Vector3 EndPos;
        public Color LineColor;
    }
}
