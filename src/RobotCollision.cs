/*
 * Lets line objects absorb free line objects and coins they touch. On collision a free object is
 * retagged, a slot is requested from the people line controller at the colliding member's index,
 * or one past it when that member is last, and the free object is moved far away; on trigger a
 * touched coin is collected.
 */
using UnityEngine;

public class RobotCollision : MonoBehaviour
{
    private void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.CompareTag(TagsAndNamesHolder.FREE_LINE_OBJECT) && this.CompareTag(TagsAndNamesHolder.LINE_OBJECT))
        {
            int positionInLine = GameController.Instance.peopleLineController.GetPositionInTheLine(this.gameObject);
            if (positionInLine >= 0)
            {
                int destinationPositionOffset = 0;
                // Example: with 4 members, a hit on index 3, the last, requests index 4, while a
                // hit on index 1 requests index 1.
                if (positionInLine + 1 >= GameController.Instance.peopleLineController.GetObjectsCountInTheLine())
                {
                    destinationPositionOffset = 1;
                }

                coll.gameObject.tag = TagsAndNamesHolder.LINE_OBJECT;
                GameController.Instance.peopleLineController.AddObjectToTheLineWhenPossible(positionInLine + destinationPositionOffset);

                // Hack: moves away from current position so that GameController doesn't find the object in the game and ruin the line
                coll.gameObject.transform.position = new Vector3(-100, -100, -100);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(TagsAndNamesHolder.COIN) && this.gameObject.CompareTag(TagsAndNamesHolder.LINE_OBJECT))
        {
            other.gameObject.GetComponentInParent<Coin>().Collect();
        }
    }
}
