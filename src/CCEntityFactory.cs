/*
 * Looks up entity rows held by CCTableReader.current, which loads a table from its source or
 * returns its cached rows. Single-row lookups scan the loaded rows linearly for a matching id.
 * When no row matches, they throw CCNotfoundException with the type, or the source or name, in the
 * message. Array variants return the loaded rows, cast to the requested type where generic. Two
 * members only warm or drop a type's cache, and one destroys a Unity component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;
public static class CCEntityFactory
{
    public static T create<T>() where T : CCEnity, new()
    {
        // Returns the first loaded row; an empty table throws IndexOutOfRangeException.
        return CCTableReader.current.LoadFromSourceOrCache<T>()[0];
    }

    public static CCEnity create(ClassType classType, int id)
    {
        // The ClassType value's text is used as a type name; it has to resolve through
        // Type.GetType.
        var t = Type.GetType(classType.ToString());
        foreach (var r in CCTableReader.current.LoadFromSourceOrCache(t))
        {
            if (r.id.Equals(id)) return r;
        }
        throw new CCNotfoundException(string.Format("{0}->id :{1}", classType.ToString(), id));
    }

    public static CCEnity create(Type type, int id)
    {
        foreach (var r in CCTableReader.current.LoadFromSourceOrCache(type))
        {
            if (r.id.Equals(id)) return r;
        }
        throw new CCNotfoundException(string.Format("{0}->id :{1}", type.Name, id));
    }

    public static T create<T>(int id) where T : CCEnity, new()
    {
        foreach (var r in CCTableReader.current.LoadFromSourceOrCache<T>())
        {
            if (r.id.Equals(id)) return r;
        }
        throw new CCNotfoundException(string.Format("{0}->id :{1}", typeof(T).Name, id));
    }

    public static T create<T>(int id, string source) where T : CCEnity, new()
    {
        // Loads from an explicit source rather than the type's default one; the first row with the
        // id is cast to T.
        foreach (var r in CCTableReader.current.LoadFromSourceOrCache(typeof(T), source))
        {
            if (r.id.Equals(id)) return (T)r;
        }
        throw new CCNotfoundException(string.Format("id :{0}, source:{1}", id, source));
    }

    public static CCEnity[] create(Type type, string source)
    {
        return CCTableReader.current.LoadFromSourceOrCache(type, source);
    }

    public static T[] createBySource<T>(string source) where T : CCEnity, new()
    {
        return createBySource<T>(source, null);
    }

    public static T[] createBySource<T>(string source, string text) where T : CCEnity, new()
    {
        // Each row is cast to T, so a row of another type throws InvalidCastException.
        var v1 = CCTableReader.current.LoadFromSourceOrCache(typeof(T), source, text);
        List<T> items = new List<T>();
        foreach (var item in v1)
        {
            items.Add((T)item);
        }
        return items.ToArray();
    }

    public static T[] createByName<T>(string name) where T : CCEnity, new()
    {
        // The name is taken relative to "Data/Tables/", e.g. "Items" loads "Data/Tables/Items".
        return createBySource<T>("Data/Tables/" + name);
    }

    public static T createByName<T>(int id, string name) where T : CCEnity, new()
    {
        var items = createByName<T>(name);
        foreach (var r in items)
        {
            if (r.id.Equals(id))
                return r;
        }
        throw new CCNotfoundException(string.Format("id :{0}, name:{1}", id, name));
    }
    /// <summary>
    /// Destroys the given component at the end of the frame.
    /// </summary>
    public static void destroy(Component comp)
    {
        UnityEngine.Object.Destroy(comp);
    }

    // 获取所有类型源
    public static T[] createBySource<T>() where T : CCEnity, new()
    {
        return CCTableReader.current.LoadFromSourceOrCache<T>();
    }

    public static T[] createByNameAndId<T>(string name, int id) where T : CCEnity, new()
    {
        return CCTableReader.current.LoadFromSourceOrCache<T>(name, id);
    }

    public static void cacheTable<T>() where T : CCEnity, new()
    {
        // Loads and caches the table now, discarding the rows, so later lookups hit the cache.
        CCTableReader.current.LoadFromSourceOrCache(typeof(T));
    }

    public static void removeChache<T>() where T : CCEnity, new()
    {
        // Drops the cached rows for T, so the next lookup loads from source again.
        CCTableReader.current.removeCacheByType(typeof(T));
    }
}
