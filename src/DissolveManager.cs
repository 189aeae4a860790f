/*
 * Each physics step computes a value that ping-pongs between 0 and 1 with game time.
 */
using UnityEngine;

public class DissolveManager : MonoBehaviour
{
    [SerializeField] private Material dissolveMaterial;
    string shaderParameter = "_DissolveCutoff";
    void Awake()
    {
    }
    void Start()
    {
    }

    void FixedUpdate()
    {
        float value = Mathf.PingPong(0.1f + Time.time, 1);
        
    }
}
