/*
 * Hands each obstacle that enters this trigger to the ShieldWeapon on a parent for destruction.
 */
using Cinemachine;
using UnityEngine;

public class Shield : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals(TagsAndNamesHolder.OBSTACLE))
        {
            GetComponentInParent<ShieldWeapon>().DestroyObstacle(other.gameObject);
        }
    }
}
