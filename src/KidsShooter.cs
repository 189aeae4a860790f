/*
 * Once a match starts, takes the GRANDMA pool, and every interval seconds may release one pooled
 * object at a random point in the box spanned by BorderLeft and BorderRight. Each released object
 * is tagged as free, given physics with frozen rotation and its ConstantSpeed movement, and marked
 * by a particle burst.
 */
using System.Collections;
using UnityEngine;

public class KidsShooter : MonoBehaviour
{
    [Tooltip("Interval between spawning objects")]
    public float interval;
    
    [Tooltip("Chance to spawn new object 0 - 100")]
    public int chance;

    [SerializeField] private ParticleSystem particleOnKidDeploy;
    public Transform BorderRight;
    public Transform BorderLeft;

    public Vector3 Rotate;

    private IObjectPool pool;
    private ParticleSystem particle;

    private void OnEnable()
    {
        EventManager.SubscribeToEventMatchStarted(Initialize);
    }

    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventMatchStarted(Initialize);        
    }

    private void Initialize()
    {
        pool = ObjectPoolManager.Instance.Pool(TagsAndNamesHolder.GRANDMA);
        StartCoroutine(CoroutineReleaseNewLineObject());
    }

    IEnumerator CoroutineReleaseNewLineObject()
    {
        while (true)
        {
            yield return new WaitForSeconds(interval);

            // Integer Range excludes 100, so the roll is 0 to 99 and a chance of 30 spawns 30% of
            // the time.
            int value = Random.Range(0, 100);

            if (value < chance)
            {
                var kid = pool.Get();

                kid.tag = TagsAndNamesHolder.FREE_LINE_OBJECT;
                kid.transform.position = RandomBetween(BorderLeft.position, BorderRight.position);
                particleOnKidDeploy.transform.position = kid.transform.position;
                particleOnKidDeploy.Play();
                // Rotates relative to the object's current rotation.
                kid.transform.Rotate(Rotate);
                var rb = kid.GetComponent<Rigidbody>();
                rb.isKinematic = false;
                rb.freezeRotation = true;
                kid.GetComponent<ConstantSpeed>().enabled = true;
            }
        }
    }

    Vector3 RandomBetween(Vector3 a, Vector3 b)
    {
        // Each axis is drawn separately, so the point can lie anywhere in the box, not only on the
        // line between the two borders.
        return new Vector3(
            Random.Range(a.x, b.x),
            Random.Range(a.y, b.y),
            Random.Range(a.z, b.z)
        );
    }
}
