/*
 * Repeatedly moves to a random point between two border transforms. At each point there is a
 * percentage chance that it takes a coin from the attached pool, places it there and plays a
 * deploy effect. On match start two coroutines run: one waits a jittered interval before each move
 * and shot, and the other shifts that interval step by step until it reaches the minimum.
 */
using UnityEngine;

/*
    responsible for shooting coin
 */

public class CoinShooter : MonoBehaviour
{
    [Header("Borders")]
    public Transform BorderRight;
    public Transform BorderLeft;

    [Header("Spawn chance %")]
    public float SpawnChance;

    [Header("Time")]
    public float ShootInterval;
    public float MinShootInterval;
    public float HowMuchIncreaseInterval;
    public float SecondsBetweenIncrease;
    public Vector2 IntervalRandomChange;

    [Header("Shooting")]
    public Vector3 ForceShoot;
    [SerializeField]
    private ParticleSystem particleOnCoinDeploy;

    private ConnectPools thingsPool;

    private void Awake()
    {
        thingsPool = GetComponent<ConnectPools>();
    }

    private void OnEnable()
    {
        EventManager.SubscribeToEventMatchStarted(StartShooting);
    }

    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventMatchStarted(StartShooting);
    }

    private void Shoot()
    {
        // Draws 0 to 99, so SpawnChance 30 spawns on 30 of 100 values.
        int chanceNum = Random.Range(0, 100);
        if (chanceNum < SpawnChance)
        {
            // The coin is positioned before Spawn reparents it to the road, and it is tagged
            // afterwards.
            GameObject newThing = thingsPool.GetObject();
            newThing.transform.position = transform.position;
            particleOnCoinDeploy.transform.position = newThing.transform.position;
            particleOnCoinDeploy.Play();
            Debug.Log("shooter pos: " + transform.position);
            newThing.GetComponent<Coin>().Spawn();
            newThing.tag = TagsAndNamesHolder.COIN;
        }
    }

    private void StartShooting()
    {
        StartCoroutine(ShootIntervalCoroutine());
        StartCoroutine(IntervalIncreaseCoroutine());
    }

    private System.Collections.IEnumerator ShootIntervalCoroutine()
    {
        while (true)
        {
            // Random.Range with floats includes both ends, so IntervalRandomChange (-0.2, 0.3)
            // with ShootInterval 2 gives waits from 1.8 to 2.3 s.
            float smallChange = Random.Range(IntervalRandomChange.x, IntervalRandomChange.y);
            yield return new WaitForSeconds(ShootInterval + smallChange);
            MoveShooter();
            Shoot();
        }
    }
    private System.Collections.IEnumerator IntervalIncreaseCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(SecondsBetweenIncrease);
            ShootInterval += HowMuchIncreaseInterval;
            // The test runs after the add, so the interval can pass the minimum: starting at 3
            // with a step of -0.75 and a minimum of 1, it goes 2.25, 1.5, 0.75 and stops at 0.75.
            // A positive step makes the interval grow instead.
            if (ShootInterval <= MinShootInterval)
            {
                break;
            }
        }
    }

    private void MoveShooter()
    {
        transform.position = RandomBetween(BorderLeft.position, BorderRight.position);
    }

    private Vector3 RandomBetween(Vector3 a, Vector3 b) {

        // Each axis is drawn separately, so the point can fall anywhere in the box the two borders
        // span, not only on the line between them.
        return new Vector3(Random.Range(a.x, b.x), Random.Range(a.y, b.y), Random.Range(a.z, b.z));
    }
}
