using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundShooter : MonoBehaviour
{
    [SerializeField] private PeopleLineController lineController;

    [Header("Time")] public float ShootInterval; //default , interpreter interval
    public float MinShootInterval; //if shoot is faster than this value you can dodge every time
    public float HowMuchIncreaseInterval; //in time intervals this value will be applied to ShootInterval and will make ball shoot faster, because interval will became shorter
    public float SecondsBetweenIncrease; //How many seconds should pass before interval increase
    public Vector2 IntervalRandomChange; //randomize shoot interval

    [Header("Shooting")] public Vector3
        ForceShoot; //x,y,z - 40, 0, 0 left; -40, 0, 0 right // Rotates rotations: x,y,z - 0, 90, 90 left; 0, -90, 90 right leg; z= rotation by z, forward, according to movement

    public ParticleSystem particleOnDeploy;
    
    /// <summary>
    /// This comes from ConnectPools on the same object, so that component must be present.
    /// </summary>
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
        // Pooled objects keep their old velocity, tag and layer, so every field is reset here.
        GameObject thing = thingsPool.GetObject();
        thing.transform.position = this.transform.position;
        particleOnDeploy.transform.position = thing.transform.position;
        particleOnDeploy.Play();
        Shooter.Instance.ObjectAddedToGameView(thing);
        thing.tag = TagsAndNamesHolder.OBSTACLE;
        thing.layer = TagsAndNamesHolder.OBSTACLE_LAYER_NUMBER;
        var obstacleScript = thing.GetComponent<Obstacle>();
        
        // Adds the component only when it is missing, so reused objects do not stack duplicates.
        if (obstacleScript == null)
        {
            thing.AddComponent<Obstacle>();
        }

        Rigidbody rb = thing.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

        // This rotates the shooter itself, not the thrown object, and the value is fixed at 90 on
        // z.
        this.transform.rotation =
            Quaternion.Euler(0, 0, 90); //z: depend where to shoot: to the right leg - 90: to the left leg - 0

        rb.AddForce(ForceShoot, ForceMode.Impulse);
        // The integer overload of Random.Range excludes 3, so the spin is one of -3 to 2.
        rb.AddTorque(new Vector3(0, 0, Random.Range(-3, 3)), ForceMode.VelocityChange);
    }

    private void StartShooting()
    {
        StartCoroutine(ShootIntervalCoroutine());
        StartCoroutine(IntervalIncreaseCoroutine());
    }

    private IEnumerator ShootIntervalCoroutine()
    {
        while (true)
        {
            float smallChange = Random.Range(IntervalRandomChange.x, IntervalRandomChange.y);
            // The spawn period is the current interval plus a random offset, which is drawn fresh
            // each time.
            yield return new WaitForSeconds(ShootInterval + smallChange);

            // Moves to the x of the line's lead object before throwing, so every throw is aimed at
            // that lane.
            MoveShooter();
            Shoot();
        }
    }

    /// <summary>
    /// Adding HowMuchIncreaseInterval each step shortens the interval only when the value is
    /// negative. The interval never goes below MinShootInterval, and the loop stops once it gets
    /// there.
    /// </summary>
    private IEnumerator IntervalIncreaseCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(SecondsBetweenIncrease);
            ShootInterval = Mathf.Max(ShootInterval + HowMuchIncreaseInterval, MinShootInterval);

            if (ShootInterval <= MinShootInterval)
                break;
        }
    }

    private void MoveShooter()
    {
        this.transform.localPosition = new Vector3(lineController.GetMoreImportantObject().transform.position.x,
            this.transform.localPosition.y, this.transform.localPosition.z);
    }
}
