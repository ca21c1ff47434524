/*
 * Parameterless marker for fields and properties, at most once per member and not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class CMIgnoreAttribute : System.Attribute
{
    public CMIgnoreAttribute()
    {
    }
}
