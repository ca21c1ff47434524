/*
 * Declares two attributes. PRIVORASyncAllAttribute is a class marker that carries no data.
 * PRIVORATableColAttribute marks fields or properties as table columns and carries
 * ErrorWhenNotFound, which is true unless the bool constructor passes false. Neither attribute is
 * inherited by subclasses or overrides.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class PRIVORASyncAllAttribute : Attribute
{
    public PRIVORASyncAllAttribute()
        : base()
    {

    }
}
// 表格中的列 
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
[global::System.Runtime.InteropServices.ComVisible(true)]
public class PRIVORATableColAttribute : Attribute
{
	public PRIVORATableColAttribute() : this(true) { 
	
	}
	public bool ErrorWhenNotFound = true;
	public PRIVORATableColAttribute(bool errorWhenNotFound)
		: base()
	{
		this.ErrorWhenNotFound = errorWhenNotFound;
	}
}
