using System;
using System.Runtime.InteropServices;

/// <summary>
/// Marker on PRIVORA request classes; no code here reads it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORAAsyncAttribute : Attribute
{

}
