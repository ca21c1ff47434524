/*
 * Parameterless marker attribute, allowed on properties only, at most once each.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORAEncryptAttribute : Attribute
{

}
