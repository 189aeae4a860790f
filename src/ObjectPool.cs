using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Keeps free and in-use lists; rented objects are also timed and sent back by a coroutine.
/// </summary>
public class ObjectPool : MonoBehaviour, IObjectPool {
    /// <summary>
    /// Rent timers are checked only this often. A 1 s rental hits 0 at the second tick, which is
    /// not below zero, so it is returned at the third tick, about 1.5 s.
    /// </summary>
    private const float rentInterval = 0.5f;

    [Tooltip("Unique name of a pool")] public string Name;
    [Tooltip("Turn on/off possibility to rent objects")] public bool RentAvailable;
    public GameObject[] prefabArray;

    [Tooltip("GameObject for the pool")] public GameObject prefab;

    [Tooltip("Prefab for object that will be instantiated without pool")]
    public GameObject prefabWithoutPool;

    [Tooltip("How many gameobject instantiate at a game start")]
    public int count;

    [Header("Additional options")]
    [Tooltip("Set to true if you want to have instantiated object's scale different from the original prefab")]
    public bool UseScaleModifier;

    [Tooltip("Minimum object's scale")] public float MinimumScale;
    [Tooltip("Maximum object's scale")] public float MaximumScale;
    [Tooltip("Minimum object's scale")] public float MinimumScalePC;
    [Tooltip("Maximum object's scale")] public float MaximumScalePC;

    [Tooltip("Objects will be instantiated under this transform")] [SerializeField]
    private Transform parent;

    //List of free objects
    private List<GameObject> freeObjects = new List<GameObject>();

    //List of objects in game
    private List<GameObject> useObjects = new List<GameObject>();

    //List of objects in game with timing limit
    private List<RentObject> rentObjects = new List<RentObject>();

    /// <summary>
    /// Class used to link gameobject with a live time
    /// </summary>
    private class RentObject {
        public GameObject GameObject;
        public float TimeLeft;

        public RentObject(GameObject gameObject, float timeLeft) {
            GameObject = gameObject;
            TimeLeft = timeLeft;
        }
    }

    private void Awake() {
        if (parent == null) {
            // With no parent set, an object with this name must exist in the scene.
            parent = GameObject.Find(TagsAndNamesHolder.THE_GAME).transform;
        }

        // One prefab is chosen per pool, so every object in this pool shares it.
        if (prefabArray.Length > 0) {
            prefab = prefabArray[Random.Range(0, prefabArray.Length)];
        }
    }

    private void Start() {
        // Without a prefab nothing is preallocated and rent expiry never starts.
        if (prefab == null) {
            Debug.LogError("Prefab not assigned in the object pool named: " + Name + ". The GameObject containing script is called: " +
                           gameObject.name);
            return;
        }

        for (var i = 0; i < count; i++) {
            AddNewFreeObjectToPool();
        }

        // Rent expiry runs only if RentAvailable is already true at Start.
        if (RentAvailable) {
            StartCoroutine(CoroutineManageRentObjects());
        }
    }

    //Corutine to check if rented objects should be returned to pool
    private IEnumerator CoroutineManageRentObjects() {
        var wait = new WaitForSeconds(rentInterval);
        while (true) {
            yield return wait;
            // Returning here does not touch rentObjects, so the list can be iterated; expired
            // records are removed after the loop.
            foreach (var rentObject in rentObjects) {
                rentObject.TimeLeft -= rentInterval;
                if (rentObject.TimeLeft < 0f) {
                    ReturnWithoutManagingRentObject(rentObject.GameObject);
                }
            }

            // Remove objects with negative time
            rentObjects.RemoveAll(x => { return x.TimeLeft < 0f; });
        }
    }

    public string GetName() {
        return Name;
    }

    private void AddNewFreeObjectToPool() {
        var go = AddNewObjectToPool();
        go.SetActive(false);
        freeObjects.Add(go);
    }

    private GameObject AddNewUseObjectToPool() {
        var go = AddNewObjectToPool();
        useObjects.Add(go);
        return go;
    }

    private GameObject AddNewObjectToPool() {
        var result = Instantiate(prefab, parent);
        ModifyNewObject(result);

        // Scale is uniform on all axes and is picked once, when the object is created.
        if (UseScaleModifier) {
            //Object scale
            var scale = Random.Range(MinimumScale, MaximumScale);
            var scale3d = new Vector3(scale, scale, scale);

            result.transform.localScale = scale3d;
        }

        return result;
    }

    /// <summary>
    /// Modify new object created in a pool
    /// </summary>
    /// <param name="obj">New object</param>
    protected virtual void ModifyNewObject(GameObject obj) {
    }

    /// <summary>
    /// Get game object from pool
    /// </summary>
    /// <returns></returns>
    private GameObject TakeFromPool() {
        // An empty pool grows by one object instead of failing; the new object goes straight to
        // the in-use list.
        if (freeObjects.Count <= 0) {
            return AddNewUseObjectToPool();
        }

        // The oldest free object is handed out first.
        var temp = freeObjects[0];
        freeObjects.RemoveAt(0);
        useObjects.Add(temp);

        return temp;
    }
    /// <summary>
    /// Get object from pool
    /// </summary>
    /// <returns>GameObject</returns>
    public GameObject Get() {
        var temp = TakeFromPool();
        ModifyGetObject(temp);
        return temp;
    }

    /// <summary>
    /// Modify game object that is about to be handed out
    /// </summary>
    /// <param name="obj"></param>
    protected virtual void ModifyGetObject(GameObject obj) {
        obj.SetActive(true);
    }

    /// <summary>
    /// Return game object to pool without removing it from RentObject list
    /// </summary>
    /// <param name="go">Game Object to return</param>
    private void ReturnWithoutManagingRentObject(GameObject go) {
        // The return hook runs before the lists change.
        ModifyReturnObject(go);
        freeObjects.Add(go);
        useObjects.Remove(go);
    }

    /// <summary>
    /// Allows to modify object usually deactivate it after return
    /// </summary>
    /// <param name="obj"></param>
    protected virtual void ModifyReturnObject(GameObject obj) {
        obj.SetActive(false);
        // Every return, rented or not, is reported to Shooter.
        Shooter.Instance.ObjectRentExpired(obj);
    }

    /// <summary>
    /// Return game object to the pool
    /// </summary>
    /// <param name="go">Game Object to return</param>
    public void Return(GameObject go) {
        // Drops the rent record as well, so the coroutine does not return the object a second
        // time.
        ReturnWithoutManagingRentObject(go);
        if (RentAvailable) {
            ManageRentObject(go);
        }
    }

    /// <summary>
    /// Return game object to pool
    /// </summary>
    /// <param name="objectTransform">Transform from which GameObject is returned</param>
    public void Return(Transform objectTransform) {
        Return(objectTransform.gameObject);
    }

    /// <summary>
    /// Rent object from the pool. Allows to set for how long the object will be rented.
    /// </summary>
    /// <param name="seconds">For how many seconds object will be rented</param>
    /// <returns></returns>
    public GameObject Rent(float seconds) {
        if (RentAvailable) {
            var temp = Get();
            // Unity treats a destroyed GameObject as false.
            if (temp) {
                var rentObject = new RentObject(temp, seconds);
                rentObjects.Add(rentObject);
                return rentObject.GameObject;
            }

            return null;
        }
        else {
            Debug.LogError("Rent option is turned off!");
            return null;
        }
    }

    /// <summary>
    /// Remove game object from the rented list after it is returned
    /// </summary>
    /// <param name="go">Game object to remove</param>
    private void ManageRentObject(GameObject go) {
        // Only the first record for this object is removed.
        var index = rentObjects.FindIndex(x => { return x.GameObject == go; });
        if (index >= 0) {
            rentObjects.RemoveAt(index);
        }
    }

    /// <summary>
    /// Get game object without the pool - intended mostly for instantiating objects after destruction.
    /// </summary>
    /// <returns></returns>
    public GameObject GetGameObjectWithoutPool() {
        // This object is not added to any pool list.
        var result = Instantiate(prefabWithoutPool, parent);

        if (UseScaleModifier) {
            //Object scale
            var scale = Random.Range(MinimumScale, MaximumScale);
            var scale3d = new Vector3(scale, scale, scale);

            result.transform.localScale = scale3d;
        }

        return result;
    }
}
