/*
 * Marker attribute for fields and properties; it is neither inherited nor repeatable.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Field |
AttributeTargets.Property,
Inherited = false,
AllowMultiple = false), ComVisible(true)]
public sealed class CCIgnoreAttribute : Attribute
{
}
