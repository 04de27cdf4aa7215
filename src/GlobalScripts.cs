using UnityEngine;

/// <summary>
/// The round's shared counters; Player reads combos for the combo multiplier.
/// </summary>
public class GlobalScripts : MonoBehaviour {
    public int combos;
}
