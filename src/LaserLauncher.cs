/*
 * Fires a laser that chains from obstacle to obstacle. Shot places the ray object at the offset
 * source point, activates it and launches its LaserAutoAim at the locked target. Explode handles
 * each hit object: it spawns a pooled explosion, parks the object at (-100,-100,-100), reports it
 * to Shooter, and then either switches the ray off or retargets it at the nearest remaining
 * obstacle. destoryedObjects counts the hits of the current chain against objectsToDestroy and is
 * reset by every Shot. The demonstration is a separate DOTween path whose waypoint changes call
 * DemoExplode.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LaserLauncher : Weapon, IExplodable
{
    [SerializeField]
    private int objectsToDestroy;
    [SerializeField]
    private float speed;
    [SerializeField]
    private Transform laserRayMaker;
    [SerializeField]
    private GameObject demonstrationRay;
    [Header("Offset starting from head position")]
    [Range(0, 5)]
    [SerializeField]
    private float xOffset;
    [Range(0, 5)]
    [SerializeField]
    private float yOffset;
    [Range(0, 5)]
    [SerializeField]
    private float zOffset;

    private ConnectPools explosionPools;
    private Transform destinationTransform;
    private int destoryedObjects;
    private Tween myPathTween;

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.LASER;
        explosionPools = GetComponent<ConnectPools>();
        explosionPools.GetObject();
        laserRayMaker.gameObject.SetActive(false);
    }

    protected override void Start()
    {
        // DemoExplode reads myPathTween to bound its waypoint index, so this has to run before
        // DemonstrateWeapon restarts the path.
        myPathTween = demonstrationRay.GetComponent<DOTweenPath>().GetTween();
        myPathTween.OnWaypointChange(DemoExplode);
        demonstrationRay.SetActive(false);
    }

    protected override void Shot(GameObject source, GameObject destination)
    {
        destoryedObjects = 0;
        // The ray starts at the attack source shifted by the inspector offsets, each between 0 and
        // 5.
        Vector3 sourcePosition = new Vector3(source.transform.position.x + xOffset,
                                             source.transform.position.y + yOffset,
                                             source.transform.position.z + zOffset);
        laserRayMaker.position = sourcePosition;
        laserRayMaker.gameObject.SetActive(true);
        laserRayMaker.GetComponent<LaserAutoAim>().Launch(sourcePosition, destination.transform, speed);
        PlaySound.Instance.PlayRandomLaserWeaponSound();
    }

    public void Explode(Transform obj, bool moveTargetAway)
    {
        destoryedObjects++;
        GameObject explosion = explosionPools.GetObject();
        if (explosion)
        {
            explosion.transform.position = obj.position;
        }
        else
        {
            Debug.LogWarning("Didn't find any explosion!");
        }
        obj.position = new Vector3(-100, -100, -100);
        Shooter.Instance.ObjectRemovedFromGameView(obj.gameObject);
        PlaySound.Instance.PlayRandomExplosionByLaserSound();
        // The hit is counted before this check, so with objectsToDestroy set to 1 the ray stops
        // after its first hit; the removal is reported to Shooter before FindNextObject reads
        // Shooter's obstacle list.
        if (destoryedObjects >= objectsToDestroy)
        {
            laserRayMaker.gameObject.SetActive(false);
        }
        else
        {
            FindNextObject();
        }
    }

    protected override void DemonstrateWeapon()
    {
        demonstrationRay.SetActive(true);
        demonstrationRay.GetComponent<DOTweenPath>().DORestart();
    }

    public void DemoExplode(int index)
    {
        // No explosion at the first waypoint, or at any index at or past the last of the draw
        // points sampled with 10 subdivisions per segment.
        if (index == 0 || index >= myPathTween.PathGetDrawPoints(10).Length - 1)
        {
            return;
        }
        GameObject explosion = explosionPools.GetObject();
        if (explosion)
        {
            explosion.transform.position = demonstrationRay.transform.position;
        }
        else
        {
            Debug.LogWarning("Didn't find any explosion!");
        }
        PlaySound.Instance.PlayRandomExplosionByLaserSound();
    }

    public void DisableDemoRay()
    {
        demonstrationRay.SetActive(false);
    }

    private void FindNextObject()
    {
        List<GameObject> enemies = Shooter.Instance.ObstaclesOnScene;
        if (enemies.Count > 0)
        {
            // Retargets from wherever the ray is now, so the chain hops from one hit to the next.
            laserRayMaker.GetComponent<LaserAutoAim>().Launch(laserRayMaker.transform.position,
                                                              getClosestEnemy(enemies),
                                                              speed);
        }
        else
        {
            laserRayMaker.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Linear scan that returns the obstacle nearest the ray; squared distances give the same order
    /// as real ones without a square root, and on a tie the earlier entry is kept. Returns null for
    /// an empty list, which FindNextObject never passes.
    /// </summary>
    private Transform getClosestEnemy(List<GameObject> enemies)
    {
        Transform trans = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = laserRayMaker.transform.position;
        foreach (GameObject obj in enemies)
        {
            Vector3 diff = obj.transform.position - currentPos;
            float curDist = diff.sqrMagnitude;
            if (curDist < minDist)
            {
                minDist = curDist;
                trans = obj.transform;
            }
        }
        return trans;
    }
}
