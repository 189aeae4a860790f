/*
 * Destroys its own GameObject on the first frame the left or right arrow key is pressed.
 */
using UnityEngine;

public class DisableArrowsPanel : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftArrow)) {
            Destroy(gameObject);
        } else if(Input.GetKeyDown(KeyCode.RightArrow)) {
            Destroy(gameObject);
        }
    }
}
