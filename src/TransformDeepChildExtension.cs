/*
 * Searches a transform's hierarchy depth-first for a descendant with the given name, trying the
 * direct children before going into each child's subtree.
 */
using UnityEngine;

public static class TransformDeepChildExtension
{
    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        // The direct lookup runs first, so at each level a direct child wins over a deeper match.
        var result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindDeepChild(aName);
            if (result != null)
                return result;
        }
        // Null when no descendant at any depth matches.
        return null;
    }
}
