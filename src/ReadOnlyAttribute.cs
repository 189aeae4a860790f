/*
 * Marker attribute with no members, for tagging serialized inspector fields.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
