/*
 * Picks one of several named object pools at random, weighted by each entry's chance, and hands
 * out an object from it. Start resolves the configured names through ObjectPoolManager once and
 * keeps only the pools it finds. GetObject relies on that list being filled, so it should not be
 * called before Start. Depending on Rent, it either rents the object for the entry's RentTime or
 * takes it from the pool with no time limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ConnectPools : MonoBehaviour {
    [Tooltip("If true - rent objects from pool; if false - get objects from pool")]
    public bool Rent;

    [Tooltip("Names of explosions pools and chances to spawn")] public Pool[] PoolsNames;

    private List<PoolWithChance> myPools = new List<PoolWithChance>();

    [Serializable]
    public class Pool {
        [SerializeField] public string PoolName;

        [Tooltip("Chance that this object will be spawned")] [SerializeField]
        public int ChanceToSpawn;

        [Tooltip("How long object will be active before it's send back to a pool")] [SerializeField]
        public float RentTime;
    }

    private class PoolWithChance {
        public IObjectPool Pool;
        public int ChanceToSpawn;
        public float RentTime;
    }

    private void Start() {
        var rentTimeValue = 0f;

        foreach (var pool in PoolsNames) {
            // Unknown names come back as null and are skipped, so their chances never count toward
            // the random pick.
            var objectPool = ObjectPoolManager.Instance.Pool(pool.PoolName);
            if (objectPool != null) {
                var poolWithChance = new PoolWithChance();
                poolWithChance.Pool = objectPool;
                poolWithChance.ChanceToSpawn = pool.ChanceToSpawn;
                poolWithChance.RentTime = pool.RentTime;

                myPools.Add(poolWithChance);
                // Only the rent times of pools that were found are summed; the total is used just
                // for the warning below.
                rentTimeValue += poolWithChance.RentTime;
            }
            else {
                Debug.LogWarning("There is no pool with name: " + pool.PoolName);
            }
        }

        // Any positive rent time with Rent switched off means those times are ignored, because
        // GetObject then calls Get.
        if (rentTimeValue > 0f && !Rent) {
            Debug.LogWarning(
                "Rent time values are different from 0, but Rent option is disabled. Are you sure, you don't want to rent object?");
        }
    }

    public GameObject GetObject() {
        var allChances = 0;

        // Total weight. For example, chances 2 and 3 give 5, so choose is in 1..5.
        myPools.ForEach(x => { allChances += x.ChanceToSpawn; });

        //Get one random value to pick kind of object to spawn
        var choose = Random.Range(1, allChances + 1);

        //Pick object to create
        var tempMaxChance = 0;
        // Walks the running sum of chances. With 2 and 3, a choose of 1–2 picks the first pool and
        // 3–5 picks the second.
        for (var i = 0; i < myPools.Count; i++) {
            if (choose <= myPools[i].ChanceToSpawn + tempMaxChance) {
                GameObject tempReturn;
                if (Rent) {
                    tempReturn = myPools[i].Pool.Rent(myPools[i].RentTime);
                }
                else {
                    tempReturn = myPools[i].Pool.Get();
                }

                return tempReturn;
            }

            tempMaxChance += myPools[i].ChanceToSpawn;
        }

        // Reached when no pool was resolved, because then no entry can match.
        return null;
    }
}
