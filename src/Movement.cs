using UnityEngine;

/// <summary>
/// Moves the object by a fixed vector every frame, so speed depends on frame rate.
/// </summary>
public class Movement : MonoBehaviour 
{
	private Transform myTransform;

	public Vector3 MovementVector;
	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;
	}


	
	// Update is called once per frame
	void Update () 
	{
		myTransform.position += MovementVector;
	}
}
