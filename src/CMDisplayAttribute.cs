/*
 * Holds a display string for a class, field or property; it is not inherited and cannot be
 * repeated.
 */
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class CMDisplayAttribute : System.Attribute
{
    public string display;

    public CMDisplayAttribute(string display)
    {
        this.display = display;
    }
}
