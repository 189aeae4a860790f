/*
 * Lightning weapon whose hit is instant: Shot spawns a pooled explosion and plays the lightning
 * particle system at the target, then parks the target at (-100,-100,-100) and reports its removal
 * to Shooter, with no projectile in between. The LightningBoltPrefabScript on the same object is
 * disabled at start, and disabled again with its source and destination cleared when the base
 * class calls UnloadWeaponDone. The demonstration plays each demo particle system in turn.
 */
using DigitalRuby.ThunderAndLightning;
using System.Collections;
using UnityEngine;

public class LighteningWeapon : Weapon
{
    private LightningBoltPrefabScript lighteningScript;
    [SerializeField]
    private ParticleSystem lightening;
    [SerializeField]
    private ParticleSystem[] demostrationLightenings;

    private ConnectPools explosionPools;
    private Transform sourceTransform; //source of weapon to calculate minimal distance
    private Transform destinationTransform;
    //If robot is very close to enemy, the lightening effect looks weird, so after minimal distance it will be rendered
    private float minimalDistanceForLightningRender = 7f;

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.LIGHTENINNG;
        lighteningScript = GetComponent<LightningBoltPrefabScript>();
        explosionPools = GetComponent<ConnectPools>();
    }

    protected override void Start()
    {
        base.Start();
        lighteningScript.enabled = false;
    }


    protected override void Shot(GameObject source, GameObject destination)
    {
        // The explosion and the particle system are both placed before the target is moved away,
        // since both read its position.
        GameObject explosion = explosionPools.GetObject();
        destinationTransform = destination.transform;
        if (explosion)
        {
            explosion.transform.position = destinationTransform.position;
        }
        else
        {
            Debug.LogWarning("Didn't find any explosion!");
        }

        lightening.transform.position = destination.transform.position;
        lightening.Play();
        destinationTransform.position = new Vector3(-100, -100, -100);
        Shooter.Instance.ObjectRemovedFromGameView(destination.gameObject);
        PlaySound.Instance.PlayRandomLightningWeaponSound();
    }

    protected override void DemonstrateWeapon()
    {
        StartCoroutine(launchLightenings());
    }

    protected override void UnloadWeaponDone()
    {
        base.UnloadWeaponDone();
        // Also stops the lightning sound that Shot started.
        lighteningScript.enabled = false;
        lighteningScript.Source = null;
        lighteningScript.Destination = null;
        PlaySound.Instance.StopLightningWeaponSound();
    }

    private bool IsMinimalDistance(GameObject source, Transform destinationTransform)
    {
        sourceTransform = source.transform;
        if (sourceTransform.position.z > destinationTransform.position.z) return false;
        if (Vector3.Distance(sourceTransform.position, destinationTransform.position) < minimalDistanceForLightningRender) return false;
        return true;
    }

    /// <summary>
    /// Starts the demo systems in array order, half a second apart, each with its own sound; three
    /// systems start at 0, 0.5 and 1 seconds.
    /// </summary>
    IEnumerator launchLightenings()
    {
        foreach (ParticleSystem demonstrationLightening in demostrationLightenings)
        {
            demonstrationLightening.Play();
            PlaySound.Instance.PlayRandomLightningWeaponSound();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
