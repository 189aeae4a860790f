/*
 * Handles what a figure in or near the line does on contact. An obstacle hit either has
 * GameController remove a line member, or kills any other figure, turns it into an obstacle and
 * pushes it with the Shooter's hit force. A line member touching a free figure pulls that figure
 * into the line at its own position, and line members also collect coins. SetDead switches the
 * body to physics, sends a Cinemachine impulse and plays a kid sound. It adds a random push only
 * when the death did not come from a direct hit.
 */
using DG.Tweening;
using RootMotion.FinalIK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotDetection : MonoBehaviour
{
    [Tooltip("Does not work right now")]
    public bool UseRagdoll;
    [Tooltip("Force used for objects that are removed from the line because his neighbour get hit. Random between minimum and maximum values")]
    public Vector3 forceBackPowerMinimum;
    public Vector3 forceBackPowerMaximum;
    public Vector3 torqueBackPowerMinimum;
    public Vector3 torqueBackPowerMaximum;
    [SerializeField] private bool launchScreenParticleOnHit;

    private Rigidbody[] myAllRigidBodies;
    private bool hit;

    /// <summary>
    /// Cleared by SetDead so that later collisions are ignored. OnEnable sets it again, so reused
    /// objects react anew.
    /// </summary>
    private bool stillAlive = true;
    private int myPosition = -1;

    private void OnEnable()
    {
        stillAlive = true;
    }

    void Awake()
    {
        if (UseRagdoll)
        {
            myAllRigidBodies = GetComponentsInChildren<Rigidbody>();
            SetRigidbodiesActive(false);
        }
    }

    private void SetRigidbodiesActive(bool active)
    {
        // Starts at 1, so the first body found, which is the root's own when it has one, is left
        // as it is.
        for (int i = 1; i < myAllRigidBodies.Length; i++)
        {
            myAllRigidBodies[i].isKinematic = !active;
        }
    }

    private void ActiveRagdoll()
    {//not used right now
        GetComponent<FullBodyBipedIK>().enabled = false;
        GetComponent<Animator>().enabled = false;
        SetRigidbodiesActive(true);
    }

    public void SetDead()
    {
        GetComponent<Cinemachine.CinemachineImpulseSource>().GenerateImpulse();
        GetComponent<Animator>().SetFloat("speed", 0);
        stillAlive = false;
        // Gravity-driven physics takes over from here, so the figure can fall and tumble.
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.useGravity = true;
        PlaySound.Instance.PlayRandomKidSound();
        // hit is true only after an obstacle collision, which gets its push from
        // AddForceCoroutine. Other deaths, such as removal because a neighbour was hit, get this
        // random push instead. VelocityChange ignores mass.
        if (hit == false)
        {
            rb.AddForce(RandomBetweenVectors(forceBackPowerMinimum, forceBackPowerMaximum), ForceMode.VelocityChange);
            rb.AddTorque(RandomBetweenVectors(torqueBackPowerMinimum, torqueBackPowerMaximum), ForceMode.VelocityChange);
        }
        if (launchScreenParticleOnHit && gameObject.CompareTag(TagsAndNamesHolder.LINE_OBJECT))
        {
            ScreenParticlesManager.Instance.DeployParticle("Bam", transform.position);
        }
    }

    private Vector3 RandomBetweenVectors(Vector3 a, Vector3 b)
    {
        // Picks each axis independently: a = (0, 1, 2) and b = (2, 1, 4) give x in 0..2, y fixed
        // at 1 and z in 2..4.
        return new Vector3(Random.Range(a.x, b.x), Random.Range(a.y, b.y), Random.Range(a.z, b.z));
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(TagsAndNamesHolder.COIN) && gameObject.CompareTag(TagsAndNamesHolder.LINE_OBJECT))
        {
            other.gameObject.GetComponentInParent<Coin>().Collect();
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (stillAlive)
        {
            if (coll.gameObject.CompareTag(TagsAndNamesHolder.OBSTACLE))
            {
                // Set before SetDead below, so the back push there is skipped.
                hit = true;
                if (CompareTag(TagsAndNamesHolder.LINE_OBJECT))
                {//this is main robot
                    GameController.Instance.RemoveObjectFromTheLine(gameObject);
                }
                else
                {//this is Grandma or free robot
                    SetDead();
                    // Retagged so that other figures touching it treat it as an obstacle too.
                    this.gameObject.tag = TagsAndNamesHolder.OBSTACLE;
                    this.gameObject.GetComponent<Rigidbody>().freezeRotation = false;
                }

                StartCoroutine(AddForceCoroutine(coll.contacts[0].point));
            }
            else if (coll.gameObject.CompareTag(TagsAndNamesHolder.FREE_LINE_OBJECT) && CompareTag(TagsAndNamesHolder.LINE_OBJECT))
            {//this is line object
                myPosition = GameController.Instance.peopleLineController.GetPositionInTheLine(gameObject);
                // A negative position means this figure is not in the line, so the free figure is
                // left alone.
                if (myPosition >= 0)
                {
                    coll.gameObject.tag = TagsAndNamesHolder.LINE_OBJECT;
                    GameController.Instance.peopleLineController.AddObjectToTheLineWhenPossible(myPosition);
                    // The touched figure is retagged and parked far away, so it cannot trigger
                    // this branch again while AddObjectToTheLineWhenPossible handles the slot.
                    coll.gameObject.transform.position = new Vector3(-100, -100, -100);
                }
            }
        }
    }

    private IEnumerator AddForceCoroutine(Vector3 point)
    {
        yield return new WaitForSeconds(0.05f);
        float randomX = Random.Range(-Shooter.Instance.HitForceRandom.x, Shooter.Instance.HitForceRandom.x);
        float randomY = Random.Range(-Shooter.Instance.HitForceRandom.y, Shooter.Instance.HitForceRandom.y);
        float randomZ = Random.Range(-Shooter.Instance.HitForceRandom.z, Shooter.Instance.HitForceRandom.z);

        // The force is Shooter.HitForce plus a per-axis random offset within plus or minus
        // HitForceRandom. With HitForce (0, 5, 10) and HitForceRandom (1, 0, 2), x lands in -1..1,
        // y stays 5 and z lands in 8..12.
        Vector3 forceVector = new Vector3(Shooter.Instance.HitForce.x + randomX, Shooter.Instance.HitForce.y + randomY, Shooter.Instance.HitForce.z + randomZ);
        gameObject.GetComponent<Rigidbody>().AddForceAtPosition(forceVector, point);
    }

    private IEnumerator RemoveGrandmas()
    {
        yield return new WaitForSeconds(0.05f);

        foreach (Transform grandma in Controller.Instance.tab)
        {
            yield return new WaitForSeconds(0.02f);
            float randomX = Random.Range(-Shooter.Instance.HitForceRandom.x, Shooter.Instance.HitForceRandom.x);
            float randomY = Random.Range(-Shooter.Instance.HitForceRandom.y, Shooter.Instance.HitForceRandom.y);
            float randomZ = Random.Range(-Shooter.Instance.HitForceRandom.z, Shooter.Instance.HitForceRandom.z);

            Vector3 forceVector = new Vector3(Shooter.Instance.HitForce.x + randomX, Shooter.Instance.HitForce.y + randomY, Shooter.Instance.HitForce.z + randomZ);
            grandma.GetComponent<Rigidbody>().AddForce(forceVector);
        }
        Controller.Instance.tab = null;
        Controller.Instance.tab = new List<Transform>();
    }
}
