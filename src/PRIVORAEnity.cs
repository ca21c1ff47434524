/*
 * Base table entity with an id, per-instance XOR masking of numbers, and reflection-based filling
 * from a dictionary of string column values. PRIVORAEntityFactory wraps
 * PRIVORATableReader.current.LoadFromSourceOrCache. Its id lookups scan the loaded rows in order,
 * return the first match and throw PRIVORANotfoundException when none matches. Cache helpers load
 * or drop a table.
 */
using System;
using UniLinq;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using SimpleJson;

/// <summary>
/// Thrown by the factory lookups when no row has the requested id.
/// </summary>
public class PRIVORANotfoundException : Exception
{
	public PRIVORANotfoundException ()
	{
	}
	public PRIVORANotfoundException (string error) : base (error) 
	{
	}
}

public abstract class PRIVORAEnity : PRIVORAObj
{
	/// <summary>
	/// Per-instance mask in the range 1 to 65534, because Ticks % 65534 gives 0 to 65533 and then 1
	/// is added. Instances created within the same tick share a mask.
	/// </summary>
	protected int encryptRandomValue_;
	/// <summary>
	/// A float is scaled by 1000 and truncated before masking, so three decimals survive. For
	/// example 1.2345f becomes 1234, which decrypts to 1.234.
	/// </summary>
	private const float ENCRYPT_FLOAT_DIGITS = 1000.0f;

	public PRIVORAEnity()
	{
		encryptRandomValue_ = (int)(DateTime.Now.Ticks % 65534) + 1;
	}

	/// <summary>
	/// Tagged both as a response field and as a table column, so it is filled by server replies and
	/// by table loads.
	/// </summary>
	[HideInInspector]
	[PRIVORAAsyncResponse]
	[PRIVORATableCol]
	public virtual int id { get; set; }

	/// <summary>
	/// Only the same instance can decrypt the result, since the mask is per instance. For example,
	/// with mask 5 the value 2.5 becomes 2500 ^ 5 = 2497, and decryptFloat gives 2497 ^ 5 = 2500,
	/// which is 2.5.
	/// </summary>
	protected long encryptFloat(float val)
	{
		return (encryptRandomValue_ ^ (int)(val * ENCRYPT_FLOAT_DIGITS));
	}

	protected float decryptFloat(long val)
	{
		return (encryptRandomValue_ ^ val) / ENCRYPT_FLOAT_DIGITS;
	}

	/// <summary>
	/// XOR with the mask, reversed by decryptInt. With mask 5, 10 becomes 15 and 15 ^ 5 gives 10
	/// back.
	/// </summary>
	protected long encryptInt(int val)
	{
		return encryptRandomValue_ ^ val;
	}

	protected int decryptInt(long val)
	{
		return (int)(encryptRandomValue_ ^ val);
	}

	protected internal virtual void archive()
	{

	}

	/// <summary>
	/// Each public member whose name is a key in data is filled from that string. Entity members
	/// are resolved by id from dataReader, array members are parsed from a JSON array string, and
	/// other members go to setValue.
	/// </summary>
	protected internal virtual void unarchive(Dictionary<string, string> data, PRIVORADataReader dataReader)
	{
		Type type = this.GetType();
		foreach (MemberInfo mb in this.GetType().GetMembers())
		{
            // A missing key or a null value leaves the member unchanged.
            string val = data.ContainsKey(mb.Name) ? data[mb.Name] : null;
            if (val == null)
            {
                continue;
            }

			if (mb.MemberType == MemberTypes.Field || mb.MemberType == MemberTypes.Property)
			{
				FieldInfo fi = type.GetField(mb.Name);
				PropertyInfo pi = type.GetProperty(mb.Name);
			    object valueObj;
				Type valueType = mb.MemberType == MemberTypes.Field ? fi.FieldType : pi.PropertyType;
				if (valueType.IsClass && valueType.IsSubclassOf(typeof(PRIVORAEnity)))
				{
                    // getRealValue is tried first. Only when it returns null is the value read as
                    // a row id of the member's type.
                    object realValueObj = getRealValue(valueType, val);
                    if (realValueObj != null)
                    {
						if(mb.MemberType == MemberTypes.Field)
						{
							fi.SetValue(this, realValueObj);
						}
						else
						{
							pi.SetValue(this, realValueObj, null);
						}
						
                    }
                    else
                    {
                        PRIVORAEnity[] arr = dataReader.LoadFromSourceOrCache(valueType);
                        // int.Parse throws on a non-numeric id. FirstOrDefault assigns null when
                        // no loaded row has that id.
                        PRIVORAEnity tehMatchObj = val == null ? arr[0] : arr.FirstOrDefault(a => a.id == int.Parse(val));
						if(mb.MemberType == MemberTypes.Field)
						{
							fi.SetValue(this, tehMatchObj);
						}
						else
						{
							pi.SetValue(this, tehMatchObj, null);
						}
                    }
				}
				else if (valueType.IsArray)
				{
					Type elementType = valueType.GetElementType();
					// The column string itself is JSON. For example "[1,2]" yields the longs 1 and
					// 2, which are stored as ints.
					JsonArray ja = SimpleJson.SimpleJson.DeserializeObject(data[mb.Name].ToString()) as JsonArray;
                    valueObj = new object();
					valueObj = valueType.InvokeMember("Set", BindingFlags.Default | BindingFlags.CreateInstance, null, null, new object[] { ja.Count });

					MethodInfo setValue = valueType.GetMethod("SetValue", new Type[] { typeof(object), typeof(int) });

					for (int i = 0; i < ja.Count; i++)
					{
						object value = ja[i];
						if (elementType.IsSubclassOf(typeof(PRIVORAEnity)))
						{
							// Arrays of entities cannot be filled from table data.
							throw new NotSupportedException();
						}
						else
						{
							if(value.GetType() == typeof(long))
							{
								value = int.Parse(value.ToString());
							}
							else if(value.GetType() == typeof(double) && elementType == typeof(float))
							{
								value = Convert.ToSingle(value);
							}
                            setValue.Invoke(valueObj, new object[] {value, i});
						}
					}
					if(mb.MemberType == MemberTypes.Field)
					{
						fi.SetValue(this, valueObj);
					}
					else
					{
						pi.SetValue(this, valueObj, null);
					}
				}
				else
				{
					if (mb.MemberType == MemberTypes.Field)
					{
						setValue(fi, val);
					}
					else
					{
						setValue(pi, val);
					}
				}
			}
		}
	}
}

/// <summary>
/// Entity factory entrance class
/// </summary>
public static class PRIVORAEntityFactory
{
    /// <summary>
    /// Loads all rows of T from the given source.
    /// </summary>
    /// <param name="source">resource folder path</param>
    /// <typeparam name="T"></typeparam>
    /// <returns>All T table data.</returns>
    public static T[] createBySource<T>(string source) where T : PRIVORAEnity, new()
    {
        // Same as the overload below, with a null text.
        return createBySource<T>(source, null);
    }
    /// <summary>
    /// </summary>
    /// <param name="source">resource folder path</param>
    /// <param name="text">Json data object</param>
    /// <typeparam name="T"></typeparam>
    /// <returns>All T table data.</returns>
    public static T[] createBySource<T>(string source, string text) where T : PRIVORAEnity, new()
    {
        // Rows come back as base entities and are cast to T one by one into a new array.
        var arr = PRIVORATableReader.current.LoadFromSourceOrCache(typeof(T), source, text);
        List<T> sLst = new List<T>();
        foreach (var it in arr)
        {
            sLst.Add((T)it);
        }

        return sLst.ToArray();
    }
	
	public static T create<T>() where T : PRIVORAEnity, new()
	{		
		// Returns the first row of T, and throws if the table is empty.
		return PRIVORATableReader.current.LoadFromSourceOrCache<T>()[0];
	}

    public static PRIVORAEnity create(PRIVORAClassType classType, int id)
    {
        // The enum value's name must match a type name that Type.GetType can resolve, or type is
        // null. Card, Border, CareerBig, CardCountry and ClubAvatar name KOF classes: their PRIVORA twins are read.
        Type type = Type.GetType(classType.ToString());
        if (type != null && type.IsSubclassOf(typeof(CCEnity))) type = Type.GetType("PRIVORA" + classType);
        foreach (var it in PRIVORATableReader.current.LoadFromSourceOrCache(type))
        {
            if (it.id.Equals(id))
            {
                return it;
            }
        }
        throw new PRIVORANotfoundException(string.Format("{0}->id :{1}", classType.ToString(), id));
    }

    /// <summary>
    /// Scans rows in load order, so with duplicate ids the first one wins.
    /// </summary>
    public static PRIVORAEnity create(Type type, int id)
    {
        foreach(var it in PRIVORATableReader.current.LoadFromSourceOrCache(type))
        {
            if(it.id.Equals(id))
            {
                return it;
            }
        }
        throw new PRIVORANotfoundException(string.Format("{0}->id :{1}", type.Name, id));
    }

	/// <summary>
	/// Typed form of the id scan, over the default source of T.
	/// </summary>
	public static T create<T>(int id) where T : PRIVORAEnity, new()
	{		
		foreach(var it in PRIVORATableReader.current.LoadFromSourceOrCache<T>())
		{
			if(it.id.Equals(id))
			{
				return it;
			}
		}
		throw new PRIVORANotfoundException(string.Format("{0}->id :{1}", typeof(T).Name, id));
	}

    /// <summary>
    /// provide id and resource path params to get you want entity!
    /// </summary>
    /// <param name="id">entity row id</param>
    /// <param name="source">resource path</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
	public static T create<T>(int id, string source) where T : PRIVORAEnity, new()
	{		
		// Same id scan, over the rows loaded from the given source.
		foreach(var it in PRIVORATableReader.current.LoadFromSourceOrCache(typeof(T), source))
		{
			if(it.id.Equals(id))
			{
				return (T)it;
			}
		}
		throw new PRIVORANotfoundException(string.Format("id :{0}, source:{1}", id, source));
	}

	public static PRIVORAEnity[] create(Type type, string source)
	{		
		// Returns every row of the type from the given source, without filtering.
		return PRIVORATableReader.current.LoadFromSourceOrCache(type, source);
	}

    /// <summary>
    /// Loads the table of T into the cache
    /// </summary>
    public static void cacheTable<T>() where T : PRIVORAEnity, new()
    {
        // The loaded rows are discarded, and the call only fills the reader's cache.
        PRIVORATableReader.current.LoadFromSourceOrCache(typeof(T));
    }

    /// <summary>
    /// This will clean cache on dfcdatareader
    /// </summary>
    public static void removeChache<T>() where T : PRIVORAEnity, new()
    {
        // Drops the cached rows of T, so the next lookup loads them again.
        PRIVORATableReader.current.removeCacheByType(typeof(T));
    }
    /// <summary>
    /// This will clean cache on source of dfcdatareader
    /// </summary>
    public static void removeChache<T>(string source) where T : PRIVORAEnity, new()
    {
        // Drops only the cached rows of T that were loaded from this source.
        PRIVORATableReader.current.removeCacheByType(typeof(T), source);
    }

    /// <summary>
    /// defaultpath/name。
    /// </summary>
    /// <param name="name">file.context<jsonarray></param>
    /// <returns></returns>
    public static T[] createByName<T>(string name) where T : PRIVORAEnity, new()
    {
        // Resolves the name under the fixed folder "PRIVORAData/PRIVORATables/".
        return createBySource<T>("PRIVORAData/PRIVORATables/" + name);
    }

    /// <summary>
    /// entity、name (defaultpath/name)
    /// </summary>
    /// <param name="id">row id</param>
    /// <param name="name">file.context<jsonarray></param>
    /// <returns></returns>
    public static T createByName<T>(int id, string name) where T : PRIVORAEnity, new()
    {
        // Loads the whole named table on each call and then scans it for the id.
        foreach (var it in createByName<T>(name))
        {
            if (it.id.Equals(id))
            {
                return it;
            }
        }
        throw new PRIVORANotfoundException(string.Format("id :{0}, name:{1}", id, name));
    }

    /// <returns>T[]</returns>
    public static T[] createBySource<T>() where T : PRIVORAEnity, new()
    {
        return PRIVORATableReader.current.LoadFromSourceOrCache<T>();
    }

    public static T[] createByNameAndId<T>(string name, int id) where T : PRIVORAEnity, new()
    {
        // Passes both arguments to the reader unchanged and returns its array as is.
        return PRIVORATableReader.current.LoadFromSourceOrCache<T>(name, id);
    }
}
