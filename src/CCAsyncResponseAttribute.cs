using System;
using UnityEngine;

/// <summary>
/// Marks members of a CCAsyncNetEntity filled from server replies; unarchive reads only these.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CCAsyncResponseAttribute : System.Attribute
{
    public CCAsyncResponseAttribute() { }
}
