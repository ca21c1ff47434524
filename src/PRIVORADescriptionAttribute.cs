/*
 * Attribute that attaches one description string to a field or property. It is not inherited, and
 * a member takes at most one.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Description
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORADescriptionAttribute : Attribute
{
    public string value;
    public PRIVORADescriptionAttribute(string description)
    {
        value = description;
    }
}
