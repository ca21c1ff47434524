/*
 * Abstract contract for loading arrays of PRIVORAEnity records, either by generic type, name and
 * id, or by runtime Type with optional source and text.
 */
using System;

//数据文件读取与保存接口
public abstract class PRIVORADataReader
{
	public abstract T[] LoadFromSourceOrCache<T>() where T : PRIVORAEnity;

	public abstract T[] LoadFromSourceOrCache<T>(string name, int id) where T : PRIVORAEnity;

	public abstract PRIVORAEnity[] LoadFromSourceOrCache(Type type, string source);

	public abstract PRIVORAEnity[] LoadFromSourceOrCache(Type type, string source, string text);

	public abstract PRIVORAEnity[] LoadFromSourceOrCache(Type type);
}
