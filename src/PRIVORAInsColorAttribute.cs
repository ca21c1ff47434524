/*
 * Unity property attribute that carries an RGB color and an optional title. Each shorter
 * constructor chains to the full one: a missing color becomes white (1,1,1) and a missing title
 * becomes null.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

[AttributeUsage (AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible (true)]
public class PRIVORAInsColorAttribute : PropertyAttribute
{

	public readonly Color color;
	public readonly string title;
	public PRIVORAInsColorAttribute(float r, float g, float b, string title) {
		this.color = new Color (r, g, b);
		this.title = title;
	}

	public PRIVORAInsColorAttribute(float r, float g, float b) : this(r, g, b, null)
	{
		return;
	}

	public PRIVORAInsColorAttribute(string title) : this(1, 1, 1, title)
	{
		return;
	}

	public PRIVORAInsColorAttribute() : this(null)
	{
		return;
	}

}
