/*
 * Holds two serialized object references and does no work in Start.
 */
using UnityEngine;

public class RoadsLenghDistanceCalculator : MonoBehaviour
{
    [SerializeField] GameObject meter1;
    [SerializeField] GameObject meter2;

    void Start()
    {
        
    }
}
