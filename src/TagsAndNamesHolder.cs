/*
 * Central string constants for tags and layer names, plus a helper that searches a transform's
 * descendants for a tag.
 */
using UnityEngine;

public static class TagsAndNamesHolder
{

    // Tags
    public static string DEFAULT = "Untagged";
    public static string GRANDMA = "Grandma";
    public static string HANDS = "Hands";
    public static string HEAD = "Head";
    public static string ANKLE = "Ankle";
    public static string RELOAD_SLIDER = "ReloadSlider";
    public static string THE_GAME = "TheGame";
    public static string WEAPONS = "Weapons";
    public static string OBSTACLE = "Obstacle";
    public static string OBSTACLE_LAYER = "Obstacle";
    public static int OBSTACLE_LAYER_NUMBER = 8;
    public static string FREE_LINE_OBJECT = "FreeLineObject";
    public static string LINE_OBJECT = "LineObject";
    public static string COIN = "Coin";
    public static string COIN_PARTICLE = "CollectCoinParticle";

    /// <summary>
    /// Depth-first search: each child is tested before its own descendants, an earlier child's
    /// subtree is searched before later siblings, t itself is never tested, and null means no
    /// match.
    /// </summary>
    public static Transform FindChildByTag(string tag, Transform t)
    {
        foreach (Transform transform in t)
        {
            if (transform.CompareTag(tag))
                return transform;
            else
            {
                var child = FindChildByTag(tag, transform);
                if (child != null)
                    return child;
            }
        }
        return null;
    }

}
