/*
 * Marks properties, such as CareerMatchInputWrapper's request values, whose backing fields hold
 * the value only encrypted.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CCEncryptAttribute : System.Attribute
{
    public CCEncryptAttribute()
    {
    }
}
