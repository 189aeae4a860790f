/*
 * Declares an explosion that acts on a transform and moves it away by default.
 */
using UnityEngine;

public interface IExplodable
{
    public void Explode(Transform obj, bool moveTargetAway = true);
}
