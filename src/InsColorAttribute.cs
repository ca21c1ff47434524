/*
 * Attribute for a field or property that holds an opaque RGB color and an optional title; the
 * shorter constructors chain to the full one, defaulting to white and a null title.
 */
using System;
using UnityEngine;

[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public class InsColorAttribute : PropertyAttribute
{
    public readonly Color color;
    public readonly string title;
    public InsColorAttribute( float r, float g, float b, string title )
    {
        color = new Color(r,g,b);
        this.title = title;
    }
    public InsColorAttribute( float r, float g, float b) : this( r, g, b, null )
    {
    }
    public InsColorAttribute( string title ) : this( 1, 1, 1, title )
    {
    }
    public InsColorAttribute() : this(null)
    {
    }
}
