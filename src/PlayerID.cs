using UnityEngine;

/// <summary>
/// Player ID used to identify players
/// </summary>
public enum PlayerID
{
    /// <summary>
    /// Declaration order fixes the underlying values: A is 0, B is 1.
    /// </summary>
    A, B
}
