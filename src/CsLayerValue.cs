/*
 * Holds a bitmask with only the Player layer's bit set, for layer filtering.
 */
using UnityEngine;

public class CsLayerValue
{
    public static int Player = 1 << LayerMask.NameToLayer("Player");
}
