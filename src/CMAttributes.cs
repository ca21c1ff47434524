/*
 * Marker attributes: CMSyncAllAttribute for classes and CMTableColAttribute for fields and
 * properties, the tag that CMObj.getSerializMemberNames filters on.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

[ComVisibleAttribute(true)]
[AttributeUsage(AttributeTargets.Class,AllowMultiple=false,Inherited=false)]
public sealed class CMSyncAllAttribute:Attribute
{
	public CMSyncAllAttribute ()
	{
	}
}

[ComVisibleAttribute(true)]
[AttributeUsage((AttributeTargets.Field|AttributeTargets.Property),AllowMultiple=false,Inherited=false)]
public class CMTableColAttribute:Attribute
{
	public CMTableColAttribute():this(true)
	{
		
	}
	
	/// <summary>
	/// Defaults to true, both here and through the parameterless constructor chaining to the bool
	/// one.
	/// </summary>
	public bool ErrorWhenNotFound=true;
	public CMTableColAttribute (bool errorWhenNotFound)
	{
		ErrorWhenNotFound=errorWhenNotFound;
	}
}
