/*
 * Marker for the fields and properties that ToRequestJson sends, at most one per member and not
 * inherited.
 */
using UnityEngine;
using System;

/// <summary>
/// 标记在CMLocalEntity类字段上，表明传入服务端的字段。（一般指token),CMNetWorkMessages类在发送消息时会使用。
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CMAsyncRequestAttribute : System.Attribute
{
    public CMAsyncRequestAttribute() { }
}
