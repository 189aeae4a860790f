/*
 * Launches pooled obstacles from a shooter that jumps to a random X position before each shot,
 * starting when the match-started event fires. One coroutine shoots at `ShootInterval` plus a
 * random offset, and a second changes that interval in steps until it reaches `MinShootInterval`.
 * Every launched object is tracked in `ObstaclesOnScene`, which other code updates through the add
 * and remove notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ensures the pool used by `Shoot` is always attached.
/// </summary>
[RequireComponent(typeof(ConnectPools))]
public class Shooter : MonoBehaviour
{
    public static Shooter Instance;
    [HideInInspector]
    public List<GameObject> ObstaclesOnScene;

    private Transform myTransform;

    [Tooltip("Deprecated. Use Connect Pools instead.")]
    public GameObject[] ObstaclePrefabs;

    [Header("Time")]
    public float ShootInterval;
    public float MinShootInterval;
    public float HowMuchIncreaseInterval;
    public float SecondsBetweenIncrease;
    public Vector2 IntervalRandomChange;

    [Header("Shooting")]
    public ParticleSystem particleOnDeploy;
    public Vector3 ForceShoot;
    public Vector3 MaxRandomShoot;
    public Vector3 HitForce;
    public Vector3 HitForceRandom;
    [Header("Shooter position")]
    public float MaxLeftOrRight;



    [Header("Shake - turned off")]
    public float ShakeDuration;
    public float ShakeStrength;
    private Vector3 startCameraPosition;
    private Transform cameraTransform;

    [Header("Camera - turned off")]
    public float cameraGetBackToStartPositionLerpValue = 0.5f;
    
    ConnectPools thingsPool;

    void Awake()
    {
        Instance = this;
        myTransform = transform;

        cameraTransform = Camera.main.transform;
        startCameraPosition = cameraTransform.localPosition;

        ObstaclesOnScene = new List<GameObject>();
        thingsPool = GetComponent<ConnectPools>();
    }

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps a disabled shooter from
        // reacting to a match start.
        EventManager.SubscribeToEventMatchStarted(StartShooting);
    }

    void OnDisable()
    {
        EventManager.UnsubscribeFromEventMatchStarted(StartShooting);
    }

    
    public void ObjectRentExpired(GameObject obj)
    {
        // Removes only objects still in the list, so repeated notifications for one object are
        // harmless.
        if (ObstaclesOnScene.Find(g => g == obj))
        {
            ObstaclesOnScene.Remove(obj);
        }
    }

    public void ObjectRemovedFromGameView(GameObject obj)
    {
        if (ObstaclesOnScene.Find(g => g == obj))
        {
            ObstaclesOnScene.Remove(obj);
        }
    }

    public void ObjectAddedToGameView(GameObject obj)
    {
        // Prevents duplicates when an object is reported again.
        if (!ObstaclesOnScene.Find(g => g == obj))
        {
            ObstaclesOnScene.Add(obj);
        }
    }

    void StartShooting()                    //fired on event
    {
        // Each event fires a new pair of coroutines alongside any already running.
        StartCoroutine(ShootIntervalCoroutine());
        StartCoroutine(IntervalIncreaseCoroutine());
    }

    System.Collections.IEnumerator ShootIntervalCoroutine()
    {
        while (true)
        {
            // With x = -0.2 and y = 0.3 and an interval of 2, each wait falls between 1.8 and 2.3
            // s.
            float smallChange = UnityEngine.Random.Range(IntervalRandomChange.x, IntervalRandomChange.y);

            // `ShootInterval` is read every pass, so changes from the other coroutine apply at the
            // next wait.
            yield return new WaitForSeconds(ShootInterval + smallChange);

            MoveShooterToRandomXPosition();

                Shoot();
        }
    }

    public void Shake()
    {
    }


    System.Collections.IEnumerator IntervalIncreaseCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(SecondsBetweenIncrease);

            // With a negative step the interval shrinks, e.g. 2 with -0.5 gives 1.5 then 1.0; with
            // a minimum of 1 the loop stops at 1.0 and the interval stays there.
            ShootInterval += HowMuchIncreaseInterval;

            if (ShootInterval <= MinShootInterval)
            {
                break;
            }
        }
    }

    void MoveShooterToRandomXPosition()
    {
        // Only X changes; Y and Z keep the shooter's height and depth.
        myTransform.localPosition = new Vector3(UnityEngine.Random.Range(-MaxLeftOrRight, MaxLeftOrRight), myTransform.localPosition.y, myTransform.localPosition.z);
    }
    

    void Shoot()
    {
        int iPrefab = UnityEngine.Random.Range(0, ObstaclePrefabs.Length);

        GameObject g = thingsPool.GetObject();

        g.transform.position = myTransform.position;

        particleOnDeploy.transform.position = g.transform.position;

            particleOnDeploy.Play();

            // Added without the duplicate check used in `ObjectAddedToGameView`.
            ObstaclesOnScene.Add(g);
        g.tag = TagsAndNamesHolder.OBSTACLE;
        g.layer = TagsAndNamesHolder.OBSTACLE_LAYER_NUMBER;

        Obstacle obstacle = g.GetComponent<Obstacle>();
        if (obstacle == null)
        {
            // Pooled objects without an `Obstacle` component get one so they behave as obstacles.
            g.AddComponent<Obstacle>();
        }

        float randomShootX = UnityEngine.Random.Range(-MaxRandomShoot.x, MaxRandomShoot.x);
        float randomShootY = UnityEngine.Random.Range(-MaxRandomShoot.y, MaxRandomShoot.y);
        float randomShootZ = UnityEngine.Random.Range(-MaxRandomShoot.z, MaxRandomShoot.z);

        Rigidbody gBody = g.GetComponent<Rigidbody>();
        // Pooled objects keep their last motion, so velocities are cleared before the new impulse.
        gBody.velocity = Vector3.zero;
        gBody.angularVelocity = Vector3.zero;

        // Each axis gets its base force plus a random offset, e.g. ForceShoot (0, 5, 10) and
        // MaxRandomShoot (1, 0, 2) give x in [-1, 1], y 5 and z in [8, 12].
        gBody.AddForce(new Vector3(ForceShoot.x + randomShootX, ForceShoot.y + randomShootY, ForceShoot.z + randomShootZ),
            ForceMode.Impulse);
        // These are int overloads, so each spin component is a whole number from -3 to 2.
        gBody.AddTorque(new Vector3(UnityEngine.Random.Range(-3, 3),
            UnityEngine.Random.Range(-3, 3),
            UnityEngine.Random.Range(-3, 3)),
            ForceMode.VelocityChange);

        PlaySound.Instance.PlayRandomWhooshSound();
    }


}
