/*
 * Holds a description string for a field or property, at most once per member.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class CMDescriptionAttribute : System.Attribute
{
    public string value;

    public CMDescriptionAttribute(string description)
    {
        value = description;
    }
}
