/*
 * Wraps a required ParticleSystem with a Name that ScreenParticlesManager matches on, playing it
 * either at an exact position or at a randomly offset and tilted one.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ScreenParticle : MonoBehaviour
{
    public string Name;

    [HideInInspector]
    public ParticleSystem Particle;

	[Header("Offset")]
    public float XAxisMaxOffsetRange;
    public float YAxisMaxOffsetRange;
    public float XAxisMinOffsetRange;
    public float YAxisMinOffsetRange;
    public float AngleMaxRotation;

	[HideInInspector]
	public Vector3 InitPos;

	void Awake()
	{
		InitPos = gameObject.transform.position;
        Particle = GetComponent<ParticleSystem>();
	}

	public void Play(Vector3 position)
	{
		transform.position = position;
		Particle.Play();
	}

    public float GetDuration()
    {
        return Particle.main.duration;
    }

	public void Deploy(Vector3 position)
	{
		// Float Random.Range includes both ends, so with X min -1 and max 2 the effect lands
		// anywhere from 1 unit left to 2 units right of the position.
		Vector2 offset = new Vector2(Random.Range(XAxisMinOffsetRange, XAxisMaxOffsetRange), Random.Range(YAxisMinOffsetRange, YAxisMaxOffsetRange));
        Transform particleTransform = Particle.transform;
        // The input z is dropped, so the effect is always placed at z 0, and its tilt is only
        // about the z axis.
        particleTransform.position = new Vector3(position.x + offset.x, position.y + offset.y);
        particleTransform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-AngleMaxRotation, AngleMaxRotation)));
        Particle.Play();
	}

	public void Stop()
    {
        Particle.Stop();
    }
    // Stop particles
    private IEnumerator hideParticle()
    { 
        yield return new WaitForSeconds(Particle.main.duration);
        Particle.Stop();
    }
}
