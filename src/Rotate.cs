/*
 * Spins this object continuously, at a per-axis rate of degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	Transform myTransform;

	public Vector3 rotation;

	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
	}

	void Update ()
	{
		// Scaling by deltaTime keeps the spin speed independent of frame rate.
		myTransform.Rotate (rotation * Time.deltaTime);
	}
}
