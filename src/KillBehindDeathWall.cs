/*
 * Once a second, returns this object to the GRANDMA pool if it is behind DeathWall on z.
 */
using System.Collections;
using UnityEngine;

public class KillBehindDeathWall : MonoBehaviour
{
	public Transform DeathWall;

	private Transform myTransform;
	private Coroutine killCoroutine;
    private IObjectPool pool;

	void Start()
	{
		myTransform = transform;
        pool = ObjectPoolManager.Instance.Pool(TagsAndNamesHolder.GRANDMA);
	}
	
	void OnEnable()
	{
		// Restarted on each enable so a reused pooled object resumes checking. The first
		// one-second wait lets Start cache the pool before it is used.
		killCoroutine = StartCoroutine(CoroutineKill());
	}

	void OnDisable()
	{
		if (killCoroutine != null)
		{
			StopCoroutine(killCoroutine);
		}
	}

	IEnumerator CoroutineKill()
	{
		var wait = new WaitForSeconds(1);

		while (true)
		{
			yield return wait;

			if (myTransform.position.z < DeathWall.position.z)
			{
                pool.Return(gameObject);
			}
		}
		
	}
}
