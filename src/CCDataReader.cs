/*
 * Declares an abstract reader that returns arrays of CCEnity records by type parameter, name and
 * id, or runtime Type with source and text; CCKeysValue pairs a column with an integer.
 */
using System;
 
public abstract class CCDataReader
{
    public  abstract T[] LoadFromSourceOrCache<T>() where T : CCEnity;
    public  abstract T[] LoadFromSourceOrCache<T>(string name,int id) where T : CCEnity;
    public  abstract CCEnity[] LoadFromSourceOrCache(Type type, string source);
    public abstract CCEnity[] LoadFromSourceOrCache(Type type, string source, string text);
  
    public abstract CCEnity[] LoadFromSourceOrCache(Type type);
}
public sealed class CCKeysValue
{
    public string col;
    public string colDescription;
    public int value;
}
