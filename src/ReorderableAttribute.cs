/*
 * Marker attribute with no members; only its presence on a field matters.
 */
using UnityEngine;

public class ReorderableAttribute : PropertyAttribute
{
}
