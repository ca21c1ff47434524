/*
 * Parameterless marker for fields and properties, at most once each and not inherited.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage (AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible (true)]
public sealed class PRIVORAIgnoreAttribute : Attribute
{

}
