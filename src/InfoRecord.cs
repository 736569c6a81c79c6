using UnityEngine;
/// <summary>
/// Info record.
/// </summary>
public class InfoRecord
{
    /// <summary>
    /// Holds a transform snapshot as plain vectors.
    /// </summary>
    public Vector3 Position;
    public Vector3 EulerAngers;
    public Vector3 Scale;
}
