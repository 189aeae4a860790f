// Stand-in for Thunder and Lightning (DigitalRuby.ThunderAndLightning): a bolt's end points as plain state.
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPrefabScript : MonoBehaviour
    {
        public GameObject Source;
        public GameObject Destination;
    }
}
