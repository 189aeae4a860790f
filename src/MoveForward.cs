/*
 * Moves this object every frame along its forward direction at Speed units per second.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{

    public float Speed;
    private Transform myTransform;
    
    void Start()
    {
        myTransform = this.transform;
    }

    void Update()
    {
        this.myTransform.localPosition += this.myTransform.forward * Speed * Time.deltaTime;
    }
}
