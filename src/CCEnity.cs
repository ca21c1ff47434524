/*
 * Fills an entity's public fields and properties from one table row of column-name to string
 * pairs. Reflection on the runtime type drives the fill. A member whose type derives from CCEnity
 * is linked to a row of that type. Array members are parsed from JSON text, and all other members
 * go through setValue. Int and float values are XOR-masked with a per-instance key, so a value and
 * its key are only meaningful together. CCNotfoundException is the error raised when an id lookup
 * finds no row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using SimpleJson;
public abstract class CCEnity : CCObj
{
    /// <summary>
    /// Mask key, set once per instance and used by all four encrypt/decrypt helpers; values masked
    /// by one instance only unmask with the same key.
    /// </summary>
    protected int encryptRandomValue_;
    const float ENCRYPT_FLOAT_DIGITS = 1000;
    public CCEnity()
    {
        // Ticks modulo 65534, plus one, gives a key in 1..65534, so it is never zero.
        encryptRandomValue_ = (int)(DateTime.Now.Ticks % (ushort.MaxValue - 1)) + 1;
    }
    [HideInInspector, CCAsyncResponse, CCTableCol]
    public virtual int id { get; set; }

    protected long encryptFloat(float val)
    {
        // Keeps three decimals by scaling and truncating, e.g. 2.5 becomes 2500 before the XOR,
        // and 0.0017 becomes 1.
        return encryptRandomValue_ ^ (int)(val * ENCRYPT_FLOAT_DIGITS);
    }
    protected float decryptFloat(long val)
    {
        // XOR restores the scaled int, and the division undoes the scaling, e.g. 2500 back to 2.5;
        // digits past the third are lost.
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


    /// <summary>
    /// Empty hook that derived entities may override.
    /// </summary>
    protected internal virtual void archive()
    {
    }

    protected internal virtual void unarchive(Dictionary<string, string> data, CCDataReader dataReader)
    {
        var classType = this.GetType();

        // Walks every public member; members with no matching column key are left untouched.
        foreach (var member in this.GetType().GetMembers())
        {
            var dataVal = data.ContainsKey(member.Name) ? data[member.Name] : null;
            if (dataVal == null) continue;
            if (member.MemberType == System.Reflection.MemberTypes.Field || member.MemberType == System.Reflection.MemberTypes.Property)
            {
                var field = classType.GetField(member.Name);
                var pro = classType.GetProperty(member.Name);
                // The field or property type decides which of the three fill paths below is taken.
                var memberType = member.MemberType == System.Reflection.MemberTypes.Field ? field.FieldType : pro.PropertyType;

                // Entity-typed member: getRealValue is tried first; otherwise the cell is read as
                // an id into that type's loaded rows, and the found row is shared as it is.
                if (memberType.IsClass && memberType.IsSubclassOf(typeof(CCEnity)))
                {
                    var realValue = getRealValue(memberType, dataVal);
                    if (realValue != null)
                    {
                        if (member.MemberType == System.Reflection.MemberTypes.Field) {
                            field.SetValue(this, realValue);
                        } else {
                            pro.SetValue(this, realValue, null);
                        }
                    }
                    else
                    {
                        // All loaded rows of the member's type; the row is then picked by id.
                        var subEntity = dataReader.LoadFromSourceOrCache(memberType);
                        // int.Parse throws on a non-numeric cell, and an id with no matching row
                        // leaves the member null.
                        var item = dataVal == null ? subEntity[0] : subEntity.FirstOrDefault(a => a.id == int.Parse(dataVal));
                        if (member.MemberType == System.Reflection.MemberTypes.Field) {
                            field.SetValue(this, item);
                        } else {
                            pro.SetValue(this, item, null);
                        }
                    }
                }
                else if (memberType.IsArray)
                {
                    var eleType = memberType.GetElementType();
                    // The cell must hold a JSON array, such as "[1,2,3]".
                    var jarray = SimpleJson.SimpleJson.DeserializeObject(data[member.Name].ToString()) as JsonArray;
                    var m_item = new object();
                    // Creates an array of the member's type sized to the JSON element count.
                    m_item = memberType.InvokeMember("Set", System.Reflection.BindingFlags.CreateInstance, null, null, new object[] { jarray.Count });
                    var setM = memberType.GetMethod("SetValue", new[] { typeof(object), typeof(int) });
                    for (int i = 0; i < jarray.Count; i++)
                    {
                        object v = jarray[i];
                        if (eleType.IsSubclassOf(typeof(CCEnity)))
                        {
                            // Arrays of entities cannot be filled from a cell.
                            throw new System.NotSupportedException();
                        }
                        else
                        {
                            // JSON integers arrive as Int64 and are narrowed through int.Parse,
                            // which throws beyond the int range; doubles become float only for
                            // float arrays.
                            if (v.GetType() == typeof(System.Int64))
                                v = int.Parse(v.ToString());
                            else if (v.GetType() == typeof(System.Double) && eleType == typeof(float))
                                v = (float)(double)v;
                        }
                        setM.Invoke(m_item, new[] { v, (object)i });
                    }
                    if (member.MemberType == System.Reflection.MemberTypes.Field) {
                        field.SetValue(this, m_item);
                    } else {
                        pro.SetValue(this, m_item, null);
                    }
                }
                else
                {
                    if (member.MemberType == System.Reflection.MemberTypes.Field) {
                        // Any other member type gets the raw cell string through setValue.
                        setValue(field, dataVal);
                    } else {
                        setValue(pro, dataVal);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Thrown by the entity factory when no loaded row carries the requested id.
/// </summary>
public class CCNotfoundException : Exception
{
    public CCNotfoundException()
    {
    }

    public CCNotfoundException(string error) : base(error)
    {
    }
}
