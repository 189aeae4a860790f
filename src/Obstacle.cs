/*
 * Plays a hit sound when this obstacle collides with anything not tagged as an obstacle, at most
 * once per half second: the flag is cleared when the sound plays and set again by a coroutine 0.5
 * s later.
 */
using System.Collections;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private bool soundAllowed = true;

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag(TagsAndNamesHolder.OBSTACLE))
        {
            if (soundAllowed)
            {
                PlaySound.Instance.PlayRandomHitSound();
                soundAllowed = false;
                StartCoroutine(allowSound());
            }
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator allowSound()
    {
        yield return new WaitForSeconds(0.5f);
        soundAllowed = true;
    }
}
