/*
 * Fires one pooled RocketAutoAim rocket from the offset source point at the locked target. Explode
 * handles the arrival: it spawns a pooled explosion, parks the target at (-100,-100,-100), reports
 * it to Shooter, shakes the camera and plays a sound. The demonstration instead restarts a DOTween
 * path on a separate demo rocket, and DemoExplode and DisableDemoRocket act on that object. Air
 * shots fall back to the base class, which only logs.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class RocketLauncher : Weapon, IExplodable
{
    [SerializeField]
    private GameObject rocketPrefab;
    [SerializeField]
    private float speed;
    [SerializeField]
    private ConnectPools rocketPool;
    [SerializeField]
    private GameObject demonstrationRocket;
    [Header("Offset starting from head position - spawn rocket from air")]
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

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.ROCKET;
        explosionPools = GetComponent<ConnectPools>();
        explosionPools.GetObject();
        demonstrationRocket.SetActive(false);
    }

    protected override void Shot(GameObject source, GameObject destination)
    {

        GameObject rocket = rocketPool.GetObject();
        RocketAutoAim rocketComponent = rocket.GetComponent<RocketAutoAim>();
        Vector3 sourcePosition = new Vector3(source.transform.position.x + xOffset,
                                             source.transform.position.y + yOffset,
                                             source.transform.position.z + zOffset);
        // Passes true for moveTargetAway, though Explode here moves the target whatever that flag
        // says.
        rocketComponent.Launch(sourcePosition, destination.transform, speed, true);
        destinationTransform = destination.transform;
        PlaySound.Instance.PlayRandomRocketLauncherWeaponSound();
    }

    protected override void DemonstrateWeapon()
    {
        demonstrationRocket.SetActive(true);
        demonstrationRocket.GetComponent<DOTweenPath>().DORestart();
        PlaySound.Instance.PlayRandomRocketLauncherWeaponSound();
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
        // The flag is not checked, so every arrival removes its target.
        obj.position = new Vector3(-100, -100, -100);
        Shooter.Instance.ObjectRemovedFromGameView(obj.gameObject);
        GetComponent<CinemachineImpulseSource>().GenerateImpulse(Vector3.up);
        PlaySound.Instance.PlayRandomExplosionByRocketSound();
    }

    public void DemoExplode()
    {
        GameObject explosion = explosionPools.GetObject();
        if (explosion)
        {
            // The explosion appears wherever the demo rocket currently is along its path.
            explosion.transform.position = demonstrationRocket.transform.position;
        }
        PlaySound.Instance.PlayRandomExplosionByRocketSound();
    }

    public void DisableDemoRocket()
    {
        demonstrationRocket.SetActive(false);
    }
}
