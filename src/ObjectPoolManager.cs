/*
 * Registers itself as the static instance and collects every IObjectPool on itself and its
 * children. Pool searches them by name, returns the first match, and returns null when none
 * matches.
 */
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour {
    public static ObjectPoolManager Instance;

    private IObjectPool[] pools;

    private void Awake() {
        Instance = this;

        pools = GetComponentsInChildren<IObjectPool>();
    }

    public IObjectPool Pool(string name) {
        foreach (var pool in pools) {
            if (pool.GetName() == name) {
                return pool;
            }
        }

        Debug.LogError("There is no pool with name " + name);
        return null;

    }
}
