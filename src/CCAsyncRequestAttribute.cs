using UnityEngine;
using System;

/// <summary>
/// Marks members of a CCAsyncNetEntity that are sent to the server; ToRequestJson copies only
/// these.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CCAsyncRequestAttribute : System.Attribute
{
    public CCAsyncRequestAttribute() { }
}
