/*
 * Declares a named pool of GameObjects that can be taken, returned by object or by transform,
 * rented for a time, or obtained outside the pool.
 */
using UnityEngine;

public interface IObjectPool
{
    public string GetName();
    public GameObject Get();
    public void Return(GameObject go);
    public void Return(Transform objectTransform);
    public GameObject Rent(float seconds);
    public GameObject GetGameObjectWithoutPool();
}
