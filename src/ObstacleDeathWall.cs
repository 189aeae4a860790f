/*
 * When an obstacle-tagged collider enters this trigger, it reports that object to Shooter as
 * removed from view.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ObstacleDeathWall :MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag.Equals(TagsAndNamesHolder.OBSTACLE)) {
            Shooter.Instance.ObjectRemovedFromGameView(other.gameObject);
        }
    }
}
