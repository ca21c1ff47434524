/*
 * Attribute that attaches a display path string to a class, field or property. A target takes at
 * most one, and it is not inherited.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// display path
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORADisplayAttribute : Attribute
{
    public string display;
    public PRIVORADisplayAttribute(string display)
    {
        this.display = display;
    }
}
