/*
 * Launches a volley of pooled rockets. Every obstacle-tagged object found by a sphere cast around
 * the attack source gets a real rocket, and each fake strike point gets a decoy, all starting from
 * the offset source point. Explode handles an arrival: it spawns an explosion and shakes the
 * camera through the Cinemachine impulse source, and only for real rockets does it park the target
 * and report it to Shooter. A locked-target shot behaves the same as an air shot, and the
 * demonstration fires only the decoys.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class MultiRocketLauncher : Weapon, IExplodable
{
    [SerializeField]
    private Transform[] fakeStrikePoints;
    [SerializeField]
    private float speed;
    [SerializeField]
    private ConnectPools rocketPool;
    [Header("Offset starting from head position - spawn rocket from air")]
    [Range(-10, 10)]
    [SerializeField]
    private float xOffset;
    [Range(-10, 10)]
    [SerializeField]
    private float yOffset;
    [Range(-10, 10)]
    [SerializeField]
    private float zOffset;

    private ConnectPools explosionPools;
    private List<Transform> obstaclesToHit;

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.MULTIROCKET;
        explosionPools = GetComponent<ConnectPools>();
        explosionPools.GetObject();
        obstaclesToHit = new List<Transform>();
    }

    protected override void Shot(GameObject source, GameObject destination)
    {
        // The volley is chosen by the sphere cast, not by the target, so the destination's
        // position (converted to Vector2, dropping z) only selects the overload.
        Shot(source, destination.transform.position);
    }

    protected override void Shot(GameObject source, Vector2 touchPosition)
    {
        obstaclesToHit.Clear();
        RaycastHit[] hits;
        Vector3 sourcePosition = new Vector3(source.transform.position.x + xOffset,
                                             source.transform.position.y + yOffset,
                                             source.transform.position.z + zOffset);
        // Radius 10 along this launcher's forward axis, with no distance or layer limit, cast from
        // the unshifted source position; hits are filtered by tag below.
        hits = Physics.SphereCastAll(source.transform.position, 10, transform.forward);
        foreach (var hit in hits)
        {
            if (hit.transform.tag.Equals(TagsAndNamesHolder.OBSTACLE))
            {
                obstaclesToHit.Add(hit.transform);
            }
        }
        if (obstaclesToHit.Count > 0)
        {
            foreach (var obstacle in obstaclesToHit)
            {
                GameObject newRocket = rocketPool.GetObject();
                RocketAutoAim rocket = newRocket.GetComponent<RocketAutoAim>();
                // Passing true makes Explode remove the obstacle from play.
                rocket.Launch(sourcePosition, obstacle.transform, speed, true);
            }
        }
        for (int i = 0; i < fakeStrikePoints.Length; i++)
        {
            // Decoys pass false, so Explode leaves the strike point transforms in place for the
            // next volley.
            rocketPool.GetObject().GetComponent<RocketAutoAim>().Launch(sourcePosition, fakeStrikePoints[i], speed, false);
        }
        PlaySound.Instance.PlayRandomMultiRocketLauncherSound();
    }

    public void Explode(Transform obj, bool moveTargetAway)
    {
        GameObject explosion = explosionPools.GetObject();
        if (explosion)
        {
            explosion.transform.position = obj.position;
        }
        else
        {
            Debug.LogWarning("Didn't find any explosion!");
        }
        if (moveTargetAway)
        {
            obj.position = new Vector3(-100, -100, -100);
            Shooter.Instance.ObjectRemovedFromGameView(obj.gameObject);
        }
        GetComponent<CinemachineImpulseSource>().GenerateImpulse(Vector3.up);
        PlaySound.Instance.PlayRandomExplosionByRocketSound();
    }

    protected override void DemonstrateWeapon()
    {
        for (int i = 0; i < fakeStrikePoints.Length; i++)
        {
            // Demo decoys start from the launcher's own position, not from the offset source.
            rocketPool.GetObject().GetComponent<RocketAutoAim>().Launch(transform.position, fakeStrikePoints[i], speed, false);
        }
        PlaySound.Instance.PlayRandomMultiRocketLauncherSound();
    }
}
