/*
 * Lets the user spin a robot by dragging on it. Enabling resets the starting rotation and turns on
 * the main camera's PhysicsRaycaster so drag events reach 3D colliders; disabling turns it off
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Used only on Robot chooser. Rotate the robot by touch it.
/// </summary>
public class RotateOnTouch : MonoBehaviour,IBeginDragHandler,IDragHandler
{
    private Vector3 mousePrevPosition;
    private Vector3 mouseOffset;
    private Vector3 rotation;
    
    private Quaternion initRotation;
    [SerializeField] private float sensitivity = 0.2f;

    private void Awake()
    {
        initRotation = transform.rotation;
    }
    private void OnEnable()
    {
        transform.rotation = initRotation;
        if(Camera.main!=null && Camera.main.GetComponent<PhysicsRaycaster>()!=null)
            Camera.main.GetComponent<PhysicsRaycaster>().enabled = true;
    }

    private void OnDisable()
    {
       
        if(Camera.main!=null && Camera.main.GetComponent<PhysicsRaycaster>()!=null)
            Camera.main.GetComponent<PhysicsRaycaster>().enabled = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        mousePrevPosition = Input.mousePosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        mouseOffset = (Input.mousePosition - mousePrevPosition);
        // Horizontal and vertical drag both yaw the robot: a 10-pixel rightward drag at
        // sensitivity 0.2 turns it by -2 degrees.
        rotation.y = -(mouseOffset.x + mouseOffset.y) * sensitivity;
        transform.Rotate(rotation);
        // Stored so each drag event applies only the movement since the previous one.
        mousePrevPosition = Input.mousePosition;
    }
}
