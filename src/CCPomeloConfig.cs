using System;
using UnityEngine;

/// <summary>
/// Server host and port of a gate or connector, read as table columns.
/// </summary>
[Serializable]
public class CCPomeloConfig
{
    [CCTableCol]
    public string                       host;
    [CCTableCol]
    public int                          port;
}
