/*
 * Holds references to the localized name and description labels for an inventory item. It has no
 * behaviour of its own.
 */
using UnityEngine;

public class InventoryItemSelector : MonoBehaviour
{
    public LocalizedText potionName;
    public LocalizedText potionDesc;
}
