/*
 * Static entry points over the CMTableReader.current cache. Whole tables are loaded by type or by
 * source path, and single rows are found by a linear scan of ids that throws CMNotfoundException
 * on a miss. cacheTable loads a table only to warm the cache, and removeChache drops the cached
 * table of a type.
 */
using System.Collections.Generic;

using System;

public static class CMEntityFactory
{
    /// <summary>
    /// Returns the first row; an empty table throws IndexOutOfRangeException.
    /// </summary>
    public static T create<T>() where T : CMEnity, new()
    {
        return CMTableReader.current.LoadFromSourceOrCache<T>()[0];
    }

    public static CMEnity create(System.Type type, int id)
    {
        foreach (CMEnity i in CMTableReader.current.LoadFromSourceOrCache(type))
        {
            if (i.id.Equals(id))
            {
                return i;
            }
        }
        throw new CMNotfoundException(string.Format("{0}->id :{1}",
                type.Name, id));

    }

    public static T create<T>(int id) where T : CMEnity, new()
    {
        foreach (T i in CMTableReader.current.LoadFromSourceOrCache<T>())
        {
            if (i.id.Equals(id))
            {
                return i;
            }
        }
        throw new CMNotfoundException(string.Format("{0}->id :{1}",
                typeof(T).Name, id));
    }

    /// <summary>
    /// Searches the table loaded from the given source, not the type's default table.
    /// </summary>
    public static T create<T>(int id, string source) where T : CMEnity, new()
    {
        foreach (CMEnity i in CMTableReader.current.LoadFromSourceOrCache(typeof(T), source))
        {
            if (i.id.Equals(id))
            {
                return (T)i;
            }
        }
        throw new CMNotfoundException(string.Format("id :{0}, source:{1}",
                id, source));
    }

    public static CMEnity[] create(System.Type type, string source)
    {
        return CMTableReader.current.LoadFromSourceOrCache(type, source);
    }

    public static T[] createBySource<T>(string source) where T : CMEnity, new()
    {
        return createBySource<T>(source, null);
    }

    /// <summary>
    /// text is passed through to the reader unchanged; the one-argument overload passes null.
    /// </summary>
    public static T[] createBySource<T>(string source, string text) where T : CMEnity, new()
    {
        CMEnity[] data = CMTableReader.current.LoadFromSourceOrCache(typeof(T), source, text);
        List<T> result = new List<T>();
        foreach (CMEnity i in data)
        {
            result.Add((T)i);
        }
        return result.ToArray();
    }

    /// <summary>
    /// The name is appended to a fixed folder, so "Item" loads "Data/Tables/Item".
    /// </summary>
    public static T[] createByName<T>(string name) where T : CMEnity, new()
    {
        return createBySource<T>("Data/Tables/" + name);
    }

    public static T createByName<T>(int id, string name) where T : CMEnity, new()
    {
        foreach (T i in createByName<T>(name))
        {
            if (i.id.Equals(id))
            {
                return i;
            }
        }
        throw new CMNotfoundException(string.Format("id :{0}, name:{1}",
                id, name));
    }

    public static T[] createBySource<T>() where T : CMEnity, new()
    {
        return CMTableReader.current.LoadFromSourceOrCache<T>();
    }

    /// <summary>
    /// The loaded rows are discarded; only the cache side effect is wanted.
    /// </summary>
    public static void cacheTable<T>() where T : CMEnity, new()
    {
        CMTableReader.current.LoadFromSourceOrCache(typeof(T));
    }

    public static void removeChache<T>() where T : CMEnity, new()
    {
        CMTableReader.current.removeCacheByType(typeof(T));
    }

}
