/*
 * A timed shield. Shot shows the first child's particle shield, grows it from a tenth of its size
 * back to its saved scale over one second, and through Update keeps the weapon at the offset
 * source position every frame. After UnloadInterval the shield shrinks over a second, then hides
 * and stops its sound. While it is shown, the Shield trigger calls DestroyObstacle, which explodes
 * the obstacle, parks it at (-100,-100,-100) and reports it to Shooter.
 */
using Cinemachine;
using DG.Tweening;
using System.Collections;
using UnityEngine;


public class ShieldWeapon : Weapon
{
    [Range(0, 5)]
    [SerializeField]
    private float xOffset;
    [Range(0, 5)]
    [SerializeField]
    private float yOffset;
    [Range(0, 5)]
    [SerializeField]
    private float zOffset;
    [SerializeField]
    private ParticleSystem demonstartionShield;

    private GameObject shield;
    private ConnectPools explosionPools;
    private bool active = false;
    private GameObject source;
    private Vector3 initScale;

    protected override void Awake()
    {
        base.Awake();
        ID = WeaponID.SHIELD;
        explosionPools = GetComponent<ConnectPools>();
        explosionPools.GetObject();
        // Child index 0 is the shield; its scale is saved before shrinking so that Shot can grow
        // it back.
        shield = transform.GetChild(0).gameObject;
        shield.SetActive(false);
        initScale = shield.transform.localScale;
        shield.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        var mainShield = shield.GetComponent<ParticleSystem>().main;
        // The particle duration is matched to UnloadInterval, which is also how long disableShield
        // waits before shrinking.
        mainShield.duration = UnloadInterval;
    }

    protected override void Shot(GameObject source, GameObject destination)
    {
        // Both overloads behave the same; the target only selects which overload is called.
        Shot(source, destination.transform.position);
    }

    protected override void Shot(GameObject source, Vector2 position)
    {
        active = true;
        this.source = source;
        updatePosition();
        shield.transform.DOScale(initScale, 1);
        shield.SetActive(true);
        StartCoroutine(disableShield(UnloadInterval));
        PlaySound.Instance.PlayRandomShieldWeaponSound();
    }

    public void DestroyObstacle(GameObject obstacle)
    {

        GameObject explosion = explosionPools.GetObject();
        if (explosion)
        {
            explosion.transform.position = obstacle.transform.position;
        }
        else
        {
            Debug.LogWarning("Didn't find any explosion!");
        }
        obstacle.transform.position = new Vector3(-100, -100, -100);
        Shooter.Instance.ObjectRemovedFromGameView(obstacle.gameObject);
        GetComponent<CinemachineImpulseSource>().GenerateImpulse(Vector3.up);
        PlaySound.Instance.PlayRandomExplosionByShieldSound();
    }

    protected override void DemonstrateWeapon()
    {
        demonstartionShield.Play();
        PlaySound.Instance.PlayRandomShieldWeaponSound();
        StartCoroutine(disableDemoShieldSound(demonstartionShield.main.duration));
    }

    private void Update()
    {
        if (!active)
        {
            return;
        }
        updatePosition();
    }

    private void updatePosition()
    {
        transform.position = new Vector3(source.transform.position.x + xOffset,
                                             source.transform.position.y + yOffset,
                                             source.transform.position.z + zOffset);
    }

    IEnumerator disableDemoShieldSound(float time)
    {
        yield return new WaitForSeconds(time);
        PlaySound.Instance.StopShieldWeaponSound();
    }

    IEnumerator disableShield(float time)
    {
        yield return new WaitForSeconds(time);
        // Shrinks to a tenth of the saved scale, e.g. (2,2,2) to (0.2,0.2,0.2); hiding the shield
        // and stopping the sound wait until the 1 s tween completes.
        shield.transform.DOScale(initScale * 0.1f, 1).OnComplete(() =>
        {
            shield.SetActive(false);
            PlaySound.Instance.StopShieldWeaponSound();
        });
    }
}
