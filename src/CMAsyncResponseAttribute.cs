/*
 * Marker for members that unarchive fills from replies and ToResponseJson writes;
 * unarchiveFromLocal skips them.
 */
using System;
using UnityEngine;

/// <summary>
/// 标记在实体类字段上，表明由服务端返回的字段，解析返回消息时会使用。
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CMAsyncResponseAttribute : System.Attribute
{
    public CMAsyncResponseAttribute() { }
}
