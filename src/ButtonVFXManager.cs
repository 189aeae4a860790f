/*
 * Plays the serialized particle system on request and does nothing when none is assigned.
 */
using UnityEngine;

public class ButtonVFXManager : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem vfx;

    public void SpawnClickedVFX()
    {
        if(vfx != null)
        {
            vfx.Play();
        }
    }
}
