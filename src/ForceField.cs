/*
 * A weapon that, when fired, launches each obstacle Shooter currently lists upward, reports it as
 * removed from view, shakes the camera, and plays an impact effect at the ankle of the object
 * GetMoreImportantObject returns. Both Shot overloads end in the Vector2 one, and the target
 * position plays no part in the effect. Awake must run first so the pools component and the child
 * particle system are cached.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class ForceField : Weapon
{
    [SerializeField] private float forceMultipler;
    [SerializeField] private float slowMotionTimeInSeconds;

    [SerializeField] private ParticleSystem demonstrationImpact;

    private ConnectPools explosionPools;
    private Transform destinationTransform;
    private ParticleSystem impact;

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.FORCE_FIELD;

        explosionPools = GetComponent<ConnectPools>();
        explosionPools.GetObject();
        impact = GetComponentInChildren<ParticleSystem>();
    }

    // Could attack main robot or infected robot
    protected override void Shot(GameObject source, GameObject destination)
    {
        Shot(source, (Vector2)destination.transform.position);
    }

    protected override void Shot(GameObject source, Vector2 destination)
    {
        // If ObjectRemovedFromGameView removes the obstacle from Shooter's collection, iterating
        // this copy keeps the loop from walking a collection that is being changed.
        var obstaclesOnScene = new List<GameObject>();
        foreach (GameObject obstacle in Shooter.Instance.ObstaclesOnScene)
        {
            obstaclesOnScene.Add(obstacle);
        }

        foreach (var obstacle in obstaclesOnScene)
        {
            try
            {
                // Velocity is zeroed before the push so each obstacle gets the same upward force
                // whatever its prior motion; a failure on one obstacle is logged and the rest are
                // still processed.
                obstacle.GetComponent<Rigidbody>().velocity = Vector3.zero;
                obstacle.GetComponent<Rigidbody>().AddForce(Vector3.up * forceMultipler);
                Shooter.Instance.ObjectRemovedFromGameView(obstacle.gameObject);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        GetComponent<CinemachineImpulseSource>().GenerateImpulse(Vector3.up);

        try
        {
            // When no line object or ankle child is found, dereferencing the null result throws,
            // and the catch falls back to the source's position.
            GameObject ankle = getRobotAnkle();
            impact.transform.position = ankle.transform.position;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            impact.transform.position = source.transform.position;
        }
        finally
        {
            // Stopping first restarts the effect from its start when a new shot lands while the
            // previous impact is still playing.
            if (impact.isPlaying)
            {
                impact.Stop();
            }
            impact.Play();
        }
        PlaySound.Instance.PlayRandomForceFieldWeaponSound();
    }


    protected override void DemonstrateWeapon()
    {
        demonstrationImpact.Play();
        PlaySound.Instance.PlayRandomForceFieldWeaponSound();
    }

    private GameObject getRobotAnkle()
    {
        GameObject peopleObject = GameController.Instance.peopleLineController.GetMoreImportantObject();
        if (peopleObject == null)
        {
            Debug.LogWarning("Can't find source for attack");
            return null;
        }

        Transform ankle = TagsAndNamesHolder.FindChildByTag(TagsAndNamesHolder.ANKLE, peopleObject.transform);
        return ankle.gameObject;
    }
    
}
