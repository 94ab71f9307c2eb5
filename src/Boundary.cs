using System;
using UnityEngine;

/// <summary>
/// Minimum and maximum bounds.
/// </summary>
[Serializable]
public class Boundary
{
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;

    /// <summary>
    /// Both bounds start at zero.
    /// </summary>
    public Boundary() {
        min = Vector2.zero;
        max = Vector2.zero;
    }
}
