/*
 * Base for table entities. It provides the id column, a per-instance XOR key that masks int and
 * float values held in memory, and a reflective unarchive that fills members from a row of column
 * strings. Nested entity columns are resolved by id against the cached table through the
 * CMDataReader passed in. Array columns are parsed from JSON text, and every other value is
 * converted by setValue.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using SimpleJson;
using UniLinq;

/// <summary>
/// 内存中的数据实体类
/// </summary>
public abstract class CMEnity : CMObj
{
    /// <summary>
    /// Marked as both a table column and a response field, so both unarchive paths fill it.
    /// </summary>
    [HideInInspector]
    [CMTableCol]
    [CMAsyncResponse]
    public virtual int id { get; set; }

    /// <summary>
    /// Set once per instance. Ticks % 0xFFFE gives 0 to 65533, so the key lies between 1 and 65534
    /// and is never zero.
    /// </summary>
    protected int encryptRandomValue_;

    public CMEnity()
    {
        encryptRandomValue_ = (int)(System.DateTime.Now.Ticks % 0xFFFE) + 1;
    }

    /// <summary>
    /// Floats keep three decimals, truncated toward zero: 1.2345 becomes 1234 and decrypts to
    /// 1.234.
    /// </summary>
    const float ENCRYPT_FLOAT_DIGITS = 1000f;
    protected long encryptFloat(float val)
    {
        // XOR with the same key undoes itself, so decrypt must run on the same instance. With key
        // 3, 5 encrypts to 6 and 6 decrypts to 5.
        return encryptRandomValue_ ^ (int)(val * ENCRYPT_FLOAT_DIGITS);
    }

    protected float decryptFloat(long val)
    {
        return (encryptRandomValue_ ^ val) / ENCRYPT_FLOAT_DIGITS;
    }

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
    /// Unlike the server-side unarchive, this one has no attribute filter: any public field or
    /// property whose name is a column key is filled.
    /// </summary>
    protected internal virtual void unarchive(Dictionary<string, string> data, CMDataReader dataReader)
    {
        Type type = GetType();
        foreach (MemberInfo member in GetType().GetMembers())
        {
            string value = data.ContainsKey(member.Name) ? data[member.Name] : null;
            if (null != value)
            {

                if (member.MemberType == MemberTypes.Field ||
                    member.MemberType == MemberTypes.Property)
                {
                    FieldInfo field = type.GetField(member.Name);
                    PropertyInfo prop = type.GetProperty(member.Name);

                    Type realType = member.MemberType == MemberTypes.Field ?
                        field.FieldType : prop.PropertyType;

                    if (realType.IsClass && realType.IsSubclassOf(typeof(CMEnity)))
                    {
                        object realValue = getRealValue(realType, value);
                        if (realValue != null)
                        {
                            if (member.MemberType == MemberTypes.Field)
                            {
                                field.SetValue(this, realValue);
                            }
                            else
                            {
                                prop.SetValue(this, realValue, null);
                            }
                        }
                        else
                        {
                            // Nested entity columns hold the id of a row in that entity's table.
                            // The row found is shared from the cache and is not refilled.
                            CMEnity[] loadDataSource = dataReader.LoadFromSourceOrCache(realType);
                            // value is never null here, so the first branch never runs. An
                            // unmatched id gives null, which is then assigned to the member.
                            CMEnity referencedRow = value == null ? loadDataSource[0] : loadDataSource.FirstOrDefault(a => a.id == int.Parse(value));
                            if (member.MemberType == MemberTypes.Field)
                            {
                                field.SetValue(this, referencedRow);
                            }
                            else
                            {
                                prop.SetValue(this, referencedRow, null);
                            }
                        }
                    }
                    else if (realType.IsArray)
                    {
                        Type underlyingType = realType.GetElementType();
                        // Array cells hold JSON text such as "[1,2,3]".
                        var valueList = SimpleJson.SimpleJson.DeserializeObject(data[member.Name].ToString()) as JsonArray;
                        object arr = new object();
                        arr = realType.InvokeMember(
                            "Set",
                            BindingFlags.CreateInstance,
                            null,
                            null,
                            new object[] { valueList.Count }
                        );

                        MethodInfo setValueMethod = realType.GetMethod(
                             "SetValue",
                             new Type[] { typeof(object), typeof(int) }
                        );

                        for (int i = 0; i < valueList.Count; i++)
                        {
                            object item = valueList[i];
                            if (underlyingType.IsSubclassOf(typeof(CMEnity)))
                            {
                                // Arrays of entities cannot come from a table cell and throw.
                                throw new System.NotSupportedException();
                            }
                            else
                            {
                                if (item.GetType() == typeof(System.Int64))
                                {
                                    item = int.Parse(item.ToString());
                                }
                                else if (item.GetType() == typeof(System.Double) && underlyingType == typeof(float))
                                {
                                    item = Convert.ToSingle(item);
                                }

                                setValueMethod.Invoke(arr, new object[] { item, i });
                            }
                        }

                        if (member.MemberType == MemberTypes.Field)
                        {
                            field.SetValue(this, arr);
                        }
                        else
                        {
                            prop.SetValue(this, arr, null);
                        }
                    }
                    else
                    {
                        if (member.MemberType == MemberTypes.Field)
                        {
                            setValue(field, value);
                        }
                        else
                        {
                            setValue(prop, value);
                        }
                    }
                }
            }
        }
    }
}
/// <summary>
/// Thrown by the factory lookups when no row has the requested id.
/// </summary>
public class CMNotfoundException : System.Exception
{
    public CMNotfoundException() { }
    public CMNotfoundException(string error) : base(error) { }
}
