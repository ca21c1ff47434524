/*
 * Reads and writes an object's public fields and properties by name through reflection, converting
 * each value to the member's declared type. Name-based calls look for a property first, then a
 * field, and hand off to typed setters that parse floats, ints, bools, enums, comma-separated
 * Colors and Vector3s, and DateTimes; conversion errors are logged and the member keeps its old
 * value. ToString, clone and cloneField all walk the name lists from getFieldNames and
 * getPropertyNames and move values through getValue and setValue. getSerializMemberNames chooses
 * members by attribute, and by exact member type in its generic form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
public class CCObj
{
    /// <summary>
    /// Stored into DateTime members when the input text is empty or "0" (for fields, also "{}").
    /// </summary>
    protected static readonly DateTime  default_time = new DateTime(2010,1,1,1,1,1);
    /// <summary>
    /// default_int and default_intValue both alias this value, so changing it changes all three.
    /// </summary>
    protected const int default_value = -99;
    protected const int default_int = default_value;
    protected const int default_intValue = default_value;
    /// <summary>
    /// Produces text such as "[Foo]:: a:1 b:2", with fields before properties and a space before
    /// each pair; a null value prints as nothing after its colon.
    /// </summary>
    public override string ToString()
    {
        string[] fieldNames = getFieldNames();
        string fieldValues = string.Empty;
        for (int i = 0; i < fieldNames.Length; ++i)
        {
            fieldValues += " " + fieldNames[i] + ":" + getValue(fieldNames[i]);
        }

        string[] propertyNames = getPropertyNames();
        for (int i = 0; i < propertyNames.Length; ++i)
        {
            fieldValues += " " + propertyNames[i] + ":" + getValue(propertyNames[i]);
        }

        return "[" + GetType().Name + "]::" + fieldValues;
    }
    /// <summary>
    /// GetMembers with no flags covers the runtime type's public members, inherited instance fields
    /// included, so a subclass instance also lists its base fields.
    /// </summary>
    public string[] getFieldNames()
    {
        MemberInfo[] allmembers = GetType().GetMembers();
        var mifields = new List<string>();
        foreach (var mi in allmembers)
        {
            if (mi.MemberType == MemberTypes.Field)
            {
                mifields.Add(mi.Name);
            }
        }
        return mifields.ToArray();
    }
    public string[] getPropertyNames()
    {
        MemberInfo[] allmembers = GetType().GetMembers();
        var mifields = new List<string>();
        foreach (var mi in allmembers)
        {
            if (mi.MemberType == MemberTypes.Property)
            {
                mifields.Add(mi.Name);
            }
        }
        return mifields.ToArray();
    }
    /// <summary>
    /// CCTableColAttribute may only sit on fields and properties, so in practice only those names
    /// are returned.
    /// </summary>
    public string[] getSerializMemberNames(bool inherit=false)
    {
        var mifields = new List<string>();
        MemberInfo[] allmembers = GetType().GetMembers();     
        foreach (var mi in allmembers)
        {
            var objs = mi.GetCustomAttributes(typeof(CCTableColAttribute), inherit);
            if (objs.Length > 0)
            {
                mifields.Add(mi.Name);
            }
        }    
        return mifields.ToArray();
    }
    /// <summary>
    /// The member type must equal TCol exactly, so subclasses or nullable forms of TCol do not
    /// match; matching field names come before property names.
    /// </summary>
    public string[] getSerializMemberNames<TAttri, TCol>(bool inherit=false)
    {
        var mifields = new List<string>();    
        FieldInfo[] allFields = GetType().GetFields();
        foreach (var fi in allFields)
        {
            if (fi.FieldType== typeof(TCol))
            {
                var objs = fi.GetCustomAttributes(typeof(TAttri), inherit);
                if (objs.Length > 0)
                {
                    mifields.Add(fi.Name);
                }
            }
        }
        PropertyInfo[] allPropertys = GetType().GetProperties();
        foreach (var pi in allPropertys)
        {
            if (pi.PropertyType == typeof(TCol))
            {
                var objs = pi.GetCustomAttributes(typeof(TAttri), inherit);
                if (objs.Length > 0)
                {
                    mifields.Add(pi.Name);
                }
            }
        }
        return mifields.ToArray();
    }
    /// <summary>
    /// Splits on commas: RangeData takes two parts, Vector3 three, Color three or four, e.g.
    /// "1,2,3" as Vector3 gives (1,2,3). Other types return null, and too few parts throw
    /// IndexOutOfRangeException.
    /// </summary>
    protected object getRealValue(Type fitype, string val)
    {
        if (fitype == typeof(RangeData))
        {
            string[] signs = val.Split(',');
            return new RangeData(float.Parse(signs[0]), float.Parse(signs[1]));
        }
        if (fitype == typeof(Vector3))
        {
            string[] signs = val.Split(',');
            return new Vector3(float.Parse(signs[0]), float.Parse(signs[1]), float.Parse(signs[2]));
        }
        if (fitype == typeof(UnityEngine.Color))
        {
            string[] signs = val.Split(',');
            // A fourth part is the alpha; with three parts the alpha is 1.
            return new UnityEngine.Color(float.Parse(signs[0]), float.Parse(signs[1]),  float.Parse(signs[2]),  signs.Length > 3 ? float.Parse(signs[3]) : 1f);
        }
        return null;
    }
    /// <summary>
    /// A property hides a field of the same name. An unknown name throws here, while bad values are
    /// only logged by the typed overloads.
    /// </summary>
    public virtual void setValue(string fieldOrPropertyName, object value)
    {
        Type tp = GetType();
        PropertyInfo pi = tp.GetProperty(fieldOrPropertyName);
        if (pi != null)
        {
            setValue(pi, value);
            return;
        }
        FieldInfo fi = tp.GetField(fieldOrPropertyName);
        if (fi != null)
        {
            setValue(fi, value);
            return;
        }
        throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
    }
    /// <summary>
    /// Checks both a property and a field, returning true if either exists.
    /// </summary>
    public virtual bool existMember(string name)
    {
        Type tp = GetType();
        PropertyInfo pi = tp.GetProperty(name);
        FieldInfo fi = tp.GetField(name);
        return pi != null || fi != null;
    }
    /// <summary>
    /// Uses the same property-then-field order as setValue; value-type members come back boxed.
    /// </summary>
    public virtual object getValue(string fieldOrPropertyName)
    {
        Type tp = GetType();
        PropertyInfo pi = tp.GetProperty(fieldOrPropertyName);
        if (pi != null)
        {
            return pi.GetValue(this, null);
        }        
        FieldInfo fi = tp.GetField(fieldOrPropertyName);
        if (fi != null)
        {
            return fi.GetValue(this);
        }
        throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
    }
    /// <summary>
    /// The cast unboxes, so T must match the stored type exactly: an int member read as
    /// getValue&lt;float&gt; throws InvalidCastException.
    /// </summary>
    public virtual T getValue<T>(string fieldOrPropertyName)
    {
        Type tp = GetType();
        PropertyInfo pi = tp.GetProperty(fieldOrPropertyName);
        if (pi != null)
        {
            return (T)pi.GetValue(this, null);
        }
        FieldInfo fi = tp.GetField(fieldOrPropertyName);
        if (fi != null)
        {
            return (T)fi.GetValue(this);
        }
        throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
    }
    public virtual bool isType<T>(string fieldOrPropertyName)
    {
        Type tp = GetType();
        PropertyInfo pi = tp.GetProperty(fieldOrPropertyName);
        if (pi != null)
        {
           return pi.PropertyType == typeof(T);
        }
        FieldInfo fi = tp.GetField(fieldOrPropertyName);
        return fi.FieldType == typeof(T);
    }
    /// <summary>
    /// Looks the member up again by name on this object's runtime type; member kinds other than
    /// fields and properties are ignored.
    /// </summary>
    protected virtual void setValue(MemberInfo mi, object val)
    {
        Type tp = GetType();
        if (mi.MemberType == MemberTypes.Field)
        {
            FieldInfo fi =tp.GetField(mi.Name);
            setValue(fi, val);
        }
        else if(mi.MemberType == MemberTypes.Property)
        {
            PropertyInfo pi =tp.GetProperty(mi.Name);
            setValue(pi, val);
        }
    } 
    /// <summary>
    /// A null pi is ignored. Numbers are parsed from val's string form in the current culture, so
    /// "2.5" and 2.5 both store 2.5f.
    /// </summary>
    protected virtual void setValue(PropertyInfo pi, object val)
    {
        if (pi != null)
        {
            Type t = pi.PropertyType;
            try
            {
                if (typeof(float) == t)
                {
                    pi.SetValue(this, float.Parse(val.ToString()), null);
                }
                else if (typeof(int) == t)
                {
                    pi.SetValue(this, int.Parse(val.ToString()), null);
                }
                else if (typeof(bool) == t)
                {
                    // A bool value is stored as is; anything else must be integer text, where more
                    // than zero means true, so "2" is true while "true" fails parsing and is
                    // logged.
                    pi.SetValue(this, val is bool ? (bool)val : int.Parse(val.ToString()) > 0, null);
                }
                else if (t.IsEnum)
                {
                    // Accepts a member name or its numeric text, e.g. "Red" or "1"; name matching
                    // is case-sensitive.
                    pi.SetValue(this, Enum.Parse(t, val.ToString()), null);
                }
                else if (typeof(UnityEngine.Color) == t)
                {
                    // The split runs every time, but its parts are only used when val is not
                    // already a Color.
                    string[] signs = val.ToString().Split(',');
                    // A Color built from three parts gets alpha 1, as in getRealValue.
                    pi.SetValue(this, val is UnityEngine.Color ? val : (object)new UnityEngine.Color(float.Parse(signs[0]), float.Parse(signs[1]),  float.Parse(signs[2])), null);
                }
                else if (typeof(UnityEngine.Vector3) == t)
                {
                    string[] signs = val.ToString().Split(',');
                    pi.SetValue(this, val is UnityEngine.Vector3 ? val : (object)new UnityEngine.Vector3(float.Parse(signs[0]), float.Parse(signs[1]),  float.Parse(signs[2])), null);
                }
                else if (typeof(DateTime) == t)
                {
                    // Empty text or "0" keeps default_time. Unlike the field overload, "{}" is not
                    // treated as empty here and fails to parse.
                    string cc = val.ToString();
                    DateTime cur = default_time;
                    if (!string.IsNullOrEmpty(cc) && cc != "0")
                    {
                        cur = DateTime.Parse(val.ToString());
                    }
                    pi.SetValue(this, cur, null);
                }
                else
                {
                    // Any other type, string included, is assigned unconverted, so val must
                    // already fit the property type or SetValue throws and the error is logged.
                    pi.SetValue(this, val, null);
                }
            }
            catch (Exception ex)
            {
				// Catching here means one bad value leaves only this member unchanged, and callers
				// such as clone go on to the next member.
				Debug.LogError("CCObj(" + GetType().Name + ")::setValue:" + pi.Name + " :" + val.ToString()+ " ex:"+ex.ToString());
            }
        }
    }
    /// <summary>
    /// fi must not be null, since its type is read before the try. Conversions match the property
    /// overload except for DateTime.
    /// </summary>
    protected virtual void setValue(FieldInfo fi, object val)
    {
        Type t = fi.FieldType;
        try
        {
            if (typeof(float) == t)
            {
                fi.SetValue(this, float.Parse(val.ToString()));
            }
            else if (typeof(int) == t)
            {
                fi.SetValue(this, int.Parse(val.ToString()));
            }
            else if (typeof(bool) == t)
            {
                fi.SetValue(this, val is bool ? (bool)val : int.Parse(val.ToString()) > 0);
            }
            else if (t.IsEnum)
            {
                fi.SetValue(this, Enum.Parse(t, val.ToString()));
            }
            else if (typeof(UnityEngine.Color) == t)
            {
                string[] signs = val.ToString().Split(',');
                fi.SetValue(this, val is UnityEngine.Color ? val : (object)new UnityEngine.Color(float.Parse(signs[0]), float.Parse(signs[1]), float.Parse(signs[2])));
            }
            else if (typeof(UnityEngine.Vector3) == t)
            {
                string[] signs = val.ToString().Split(',');
                fi.SetValue(this, val is UnityEngine.Vector3 ? val : (object)new UnityEngine.Vector3(float.Parse(signs[0]), float.Parse(signs[1]), float.Parse(signs[2])));
            }
            else if (typeof(DateTime) == t)
            {
                string cc = val.ToString();
                DateTime cur = default_time;
                // Here "{}" counts as empty along with "" and "0", giving default_time.
                if (!string.IsNullOrEmpty(cc) && cc != "0"  && cc != "{}")
                {
                    cur = DateTime.Parse(val.ToString());
                }
                fi.SetValue(this, cur);
            }
            else
            {
                // Values of other types must already be assignable to the field type; otherwise
                // the error is logged.
                fi.SetValue(this, val);
            }
        }
        catch (Exception ex)
        {
			Debug.LogError("CCObj(" + GetType().Name + ")::setValue:" + fi.Name + " :" + val.ToString()+ " ex:"+ex.ToString());
        }
    }   
    /// <summary>
    /// Copies public fields, then public properties, by name through setValue. Reference-typed
    /// values are assigned directly.
    /// </summary>
    public virtual T clone<T>() where T : CCObj, new()
    {
        // Every value goes through the copy's setValue, so numbers are converted to text and
        // parsed again. A property without a setter makes SetValue fail, and that failure is
        // logged, not thrown.
        T nobj = new T();
        string[] strArr = getFieldNames();
        string[] pstrArr = getPropertyNames();
        for (int i = 0; i < strArr.Length; i++)
        {
            nobj.setValue(strArr[i], getValue(strArr[i]));
        }
        for (int i = 0; i < pstrArr.Length; i++)
        {
            nobj.setValue(pstrArr[i], getValue(pstrArr[i]));
        }
        return nobj;
    }
    /// <summary>
    /// Only field names are copied, so properties keep the values new T() gave them, unless a
    /// property shares a field's name, because setValue(string) tries properties first.
    /// </summary>
    public virtual T cloneField<T>() where T : CCObj, new()
    {
        T nobj = new T();
        string[] strArr = getFieldNames();
        for (int i = 0; i < strArr.Length; i++)
        {
            nobj.setValue(strArr[i], getValue(strArr[i]));
        }
        return nobj;
    }

    /// <summary>
    /// Returns object's default ToString, the full type name, without the reflective listing from
    /// the override above.
    /// </summary>
    public string qea()
    {
        return base.ToString();
    }
}

/// <summary>
/// Marker attribute for classes, usable once per class and not inherited by subclasses; it holds no
/// data.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class CCSyncAllAttribute : Attribute
{
    public CCSyncAllAttribute()
    {
    }
}
/// <summary>
/// Selects fields or properties for getSerializMemberNames(bool). The parameterless constructor
/// sets ErrorWhenNotFound to true.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public class CCTableColAttribute : Attribute
{
    public CCTableColAttribute()
        : this(true)
    {
    }
    public bool ErrorWhenNotFound = true;
    public CCTableColAttribute(bool errorWhenNotFound)
    {
        ErrorWhenNotFound = errorWhenNotFound;
    }
}
