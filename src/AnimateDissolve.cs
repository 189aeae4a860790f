/*
 * Drives the "_DissolveCutoff" float on this renderer's material every frame. While fading in, it
 * lowers the value toward 0, and while fading out, it raises it toward 1. Each enable restarts a
 * fade-in from 1, and Awake fixes the rate so that one full sweep takes FadeTime seconds.
 */
using UnityEngine;

// Responsible for FadeIn FadeOut
// dissolving and building road platforms 
// depending on material and shader on this object.
public class AnimateDissolve : MonoBehaviour
{
    private Renderer renderer;
    private Material material;

    private float offset;
    [HideInInspector]
    public float FadeTime = 0.1f;
    private float frequency;

    private bool fadeIn;
    private bool fadeOut;
    private float dissolveAmount;

    
    public bool FadeOut
    {
        set
        {
            fadeOut = value;
        }
    }

    public bool FadeIn
    {
        set
        {
            fadeIn = value;
        }
    }

    void OnEnable()
    {
        material.SetFloat("_DissolveCutoff", 0);
        fadeIn = true;
        fadeOut = false;
        dissolveAmount = 1;   // 1 so it's gonna become 0. (one time using after respawn from pool)
    }
    private void Awake()
    {
        // Replaces the 0.1 default, so frequency becomes 1/0.7, about 1.43 per second, and going
        // from 1 to 0 takes 0.7 s.
        FadeTime = 0.7f;
        renderer = GetComponent<Renderer>();
        material = renderer.material;

        offset = Random.value;
        frequency = 1 / FadeTime;
    }

    private void Update()
    {
        if (fadeIn)
        {
            // Nothing clamps the value, so the last step can leave it slightly below 0.
            if (dissolveAmount > 0)
            {            
                dissolveAmount -= frequency * Time.deltaTime;
                material.SetFloat("_DissolveCutoff", dissolveAmount);
            }
        }

        if (fadeOut)
        {
            if (dissolveAmount < 1)
            {         
                dissolveAmount += frequency * Time.deltaTime;
                material.SetFloat("_DissolveCutoff", dissolveAmount);
            }
        }       
    }
}
