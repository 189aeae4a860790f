/*
 * Spawns objects from the named pool at this transform's position and rotation, with a roll once a
 * second, and returns each one to the pool after about LifeObjectsInterval seconds. A list pairs
 * each spawned object with its remaining ticks. One coroutine adds to the list, and another counts
 * the ticks down and removes expired entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManageOneLineOfCrossingStreetObjects : MonoBehaviour
{
    public string PoolName;

    [Tooltip("How long will object stand before it will be removed")]
    public float LifeObjectsInterval;

    [Tooltip("Chance to spawn an object in every second from 0 to 100")]
    public int ChanceToSpawnObject;

    public Vector3 RotateObject;

    private IObjectPool myPool;
    private Transform myTransform;

    private List<SpawnedObject> spawnedObjects = new List<SpawnedObject>();

    private void Start()
    {
        myTransform = transform;

        myPool = ObjectPoolManager.Instance.Pool(PoolName);
        if (myPool == null)
        {
            Debug.LogError("Can't find pool named: " + PoolName);
            gameObject.SetActive(false);
        }

        StartCoroutine(CoroutineSpawnObjects());
        StartCoroutine(CoroutineKillOldObjects());
    }

    private IEnumerator CoroutineKillOldObjects()
    {
        var wait = new WaitForSeconds(1);

        while (true)
        {
            yield return wait;

            // Objects are returned inside the loop, but removal waits for RemoveAll, since
            // changing the list during foreach would throw.
            foreach (var spawnedObject in spawnedObjects)
            {
                spawnedObject.timesLeft--;

                // With LifeObjectsInterval 3 the count goes 2, 1, 0 and the object goes back on
                // the third tick. With 2.5 it goes 1.5, 0.5 and goes back on the second.
                if (spawnedObject.timesLeft < 1)
                {
                    myPool.Return(spawnedObject.gameObject);
                }
            }

            spawnedObjects.RemoveAll(x => x.timesLeft < 1);
        }
    }

    private IEnumerator CoroutineSpawnObjects()
    {
        var wait = new WaitForSeconds(1);

        while (true)
        {
            yield return wait;

            var rand = Random.Range(0, 100);

            // The roll is 0 to 99, so a chance of 0 never spawns and 100 always does.
            if (rand < ChanceToSpawnObject)
            {
                var newObject = myPool.Get();
                var newObjectTransform = newObject.transform;
                newObjectTransform.position = myTransform.position;
                newObjectTransform.localRotation = myTransform.localRotation;
                // Applies the extra rotation on top of the spawner's rotation.
                newObjectTransform.Rotate(RotateObject);

                var spawnedObject = new SpawnedObject();
                spawnedObject.gameObject = newObject;
                spawnedObject.timesLeft = LifeObjectsInterval;

                spawnedObjects.Add(spawnedObject);
            }
        }
    }

    private class SpawnedObject
    {
        public GameObject gameObject;
        public float timesLeft;
    }
}
