using UnityEngine;

/// <summary>
/// The boss; Player waits for it to come down to y 6 or below before the ending plays.
/// </summary>
public class Boss : MonoBehaviour {
}
