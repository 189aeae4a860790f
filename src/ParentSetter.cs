/*
 * Re-parents this object under the inspector-set parent each time it is enabled.
 */
using UnityEngine;

public class ParentSetter : MonoBehaviour
{
    [SerializeField]
    private Transform parent;

    private void OnEnable()
    {
        if (transform.parent != parent)
            transform.SetParent(parent);
    }

}
