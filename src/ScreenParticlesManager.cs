/*
 * Plays a ScreenParticle by name from a global access point; Instance is whichever manager woke
 * last, and an unknown name does nothing.
 */
using System;
using UnityEngine;

public class ScreenParticlesManager : MonoBehaviour
{
    public static ScreenParticlesManager Instance;

    [SerializeField] private ScreenParticle[] screenParticles;

    private void Awake()
    {
        Instance = this;
    }

    public void DeployParticle(string name, Vector3 position)
    {

        ScreenParticle screenParticle = Array.Find(screenParticles, particle => particle.Name == name);
        if(screenParticle == null)
        {
            return;
        }

        screenParticle.Deploy(position);
    }
}
