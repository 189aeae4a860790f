// Stand-in for UIEffect (Coffee.UIExtensions): the shine and HSV effects as plain state.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIShiny : MonoBehaviour { }

    public class UIHsvModifier : MonoBehaviour
    {
        public float value;
    }
}
