using UnityEngine;
/// <summary>
/// Pairs a direction value with a transform so both can be passed as one item.
/// </summary>
public sealed class PRIVORADirData
{
    /// <summary>
    /// The dir.
    /// </summary>
    public float dir;
    /// <summary>
    /// The trans.
    /// </summary>
    public Transform trans;
} // public sealed class PRIVORADirData
