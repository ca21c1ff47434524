/*
 * Base for data records that reads, writes, lists and copies its public members by name through
 * reflection on the runtime type. getFieldNames and getPropertyNames produce the name lists, which
 * ToString, clone and cloneField feed into getValue and setValue. setValue by name prefers a
 * property over a field of the same name. It then converts the incoming value to the member's
 * type, parsing text for numbers, bools, enums, colors, vectors and dates, and logs conversion
 * failures instead of throwing them. Apart from the static default date, no state is kept, and
 * every call repeats its reflection lookups.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

//数据基类
public class PRIVORAObj //2015年12月14日18:29:15 This class not inheritance mono class is beacuse of performance problem
{
    protected const int default_value = -99;
    /// <summary>
    /// Written into DateTime members when the source text is empty or "0" (and, for fields, when it
    /// contains "NaN"), so such values never reach DateTime.Parse.
    /// </summary>
    protected static readonly DateTime default_time = new DateTime(2010, 1, 1, 1, 1, 1);
    /// <summary>
    /// Calls object.ToString through base, which yields the type's full name and skips the
    /// reflective dump below.
    /// </summary>
    public string fin()
    {
        return base.ToString();
    }
    

    //2015年11月10日10:59:47 该方法 性能有问题
    public override string ToString()
    {
        // Builds " name:value" pairs, fields first and then properties, by repeated string
        // concatenation with one reflective getValue per member, so cost grows with member count.
        // A class Foo whose public field a is 1 gives "[Foo]:: a:1".
        string[] fieldnames = getFieldNames();
        string msg = string.Empty;
        for (int i = 0; i < fieldnames.Length; i++)
        {
            msg += " " + fieldnames[i] + ":" + getValue(fieldnames[i]);
        }
        string[] propertynames = getPropertyNames();
        for (int i = 0; i < propertynames.Length; i++)
        {
            msg += " " + propertynames[i] + ":" + getValue(propertynames[i]);
        }

        return "[" + GetType().Name + "]::" + msg;
    }

    public string[] getFieldNames()
    {
        // GetMembers returns public members only, including inherited and static ones, so public
        // static fields are listed too and private or protected fields never are.
        MemberInfo[] infos = GetType().GetMembers();
        List<string> names = new List<string>();
        foreach (MemberInfo item in infos)
        {
            if (item.MemberType == MemberTypes.Field)
            {
                names.Add(item.Name);
            }
        }
        return names.ToArray();
    }

    public string[] getPropertyNames()
    {
        MemberInfo[] infos = GetType().GetMembers();
        List<string> names = new List<string>();
        foreach (MemberInfo item in infos)
        {
          
            if (item.MemberType == MemberTypes.Property)
            {
                names.Add(item.Name);

            }
        }
        return names.ToArray();
    }

	/// <summary>
	/// Names of public members marked with PRIVORATableColAttribute. That attribute is declared with
	/// Inherited = false, so passing inherit=true does not pick it up from overridden members.
	/// </summary>
	public string[] getSerializMemberNames(bool inherit=false)
	{
		// Every public member kind is checked, but the attribute's usage allows only fields and
		// properties, so only those can match.
		MemberInfo[] infos = GetType().GetMembers();
		List<string> names = new List<string>();
		foreach (MemberInfo item in infos)
		{
			object[] o = item.GetCustomAttributes(typeof(PRIVORATableColAttribute), inherit);
			if (o.Length > 0)
			{
				names.Add(item.Name);

			}
		}
		return names.ToArray();
	}

    /// <summary>
    /// The declared type must equal TCol exactly, not derive from it, and matching fields are
    /// listed before matching properties. With TAttri as PRIVORATableColAttribute and TCol as int,
    /// a marked int field is listed but a marked float field is not.
    /// </summary>
    public string[] getSerializMemberNames<TAttri, TCol>(bool inherit = false)
    {
        List<string> names = new List<string>();

        foreach (FieldInfo fieldItem in GetType().GetFields())
        {
            if (fieldItem.FieldType == typeof(TCol))
            {
                object[] o = fieldItem.GetCustomAttributes(typeof(TAttri), inherit);
                if (o.Length > 0)
                {
                    names.Add(fieldItem.Name);

                }
            }
        }

        foreach (PropertyInfo propertyItem in GetType().GetProperties())
        {
            if (propertyItem.PropertyType == typeof(TCol))
            {
                object[] o = propertyItem.GetCustomAttributes(typeof(TAttri), inherit);
                if (o.Length > 0)
                {
                    names.Add(propertyItem.Name);

                }
            }
        }
        return names.ToArray();
    }

    #region 自定类型

    /// <summary>
    /// Parses comma-separated text into PRIVORARangeData, Vector3 or Color; any other type returns
    /// null. Too few parts throw IndexOutOfRange, and float.Parse follows the current culture.
    /// </summary>
    protected object getRealValue(Type fitype, string val)
    {
        // Parts beyond those used are ignored, apart from the Color alpha. For example, "1.5,2"
        // gives a PRIVORARangeData built from 1.5 and 2.
        if (fitype == typeof(PRIVORARangeData))
        {
            string[] strs = val.Split(',');
            return new PRIVORARangeData(float.Parse(strs[0]), float.Parse(strs[1]));
        }
        else if (fitype == typeof(Vector3))
        {
            string[] strs = val.Split(',');
            return new Vector3(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2]));
        }
        else if (fitype == typeof(Color))
        {
            string[] strs = val.Split(',');
            // A fourth component is the alpha; with three components the alpha is 1.
            return new Color(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2]), strs.Length > 3 ? float.Parse(strs[3]) : 1f);
        }
        return null;
    }

    #endregion
    #region 属性操作
    
    /// <summary>
    /// A missing member throws here. A conversion failure in the typed overloads is caught and
    /// logged instead, so the call returns normally and the member keeps its previous value.
    /// </summary>
    public virtual void setValue(string fieldOrPropertyName, object value)
    {
        //check to see if we have a property for this guy
        Type t = GetType();
        PropertyInfo pi = t.GetProperty(fieldOrPropertyName);
        if (pi != null)
            setValue(pi, value);
        else
        {
            //no prop, so check the fields
            FieldInfo fi = t.GetField(fieldOrPropertyName);
            if (fi != null)
                setValue(fi, value);
            else
                throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
        }
    }

     /// <summary>
     /// True when a public property or a public field with this name exists.
     /// </summary>
     public virtual bool existMember(string name)
    {
         Type t = GetType();
         PropertyInfo pi = t.GetProperty(name);
         FieldInfo fi = t.GetField(name);
         return pi != null || fi != null;
     }

	/// <summary>
	/// Uses the same lookup order as setValue, property first and then field, and throws when
	/// neither exists.
	/// </summary>
	public virtual object getValue(string fieldOrPropertyName)
	{
        //check to see if we have a property for this guy
		Type t = GetType();
		PropertyInfo pi = t.GetProperty(fieldOrPropertyName);
		object o;
		if (pi != null)
			o = pi.GetValue(this, null);
		else
		{
			//no prop, so check the fields
			FieldInfo fi = t.GetField(fieldOrPropertyName);
			if (fi != null)
				o = fi.GetValue(this);
			else
				throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
		}
		return o;
	}

    /// <summary>
    /// The cast unboxes directly, so T must match the member's stored type; reading an int member
    /// as float throws InvalidCastException.
    /// </summary>
    public virtual T getValue<T>(string fieldOrPropertyName)
    {
        //check to see if we have a property for this guy
        Type t = GetType();
        PropertyInfo pi = t.GetProperty(fieldOrPropertyName);
        T o;
        if (pi != null)
            o = (T)pi.GetValue(this, null);
        else
        {
            //no prop, so check the fields
            FieldInfo fi = t.GetField(fieldOrPropertyName);
            if (fi != null)
                o = (T)fi.GetValue(this);
            else
                throw new Exception(string.Format("Field or property:{0}, not found", fieldOrPropertyName));
        }
        return o;
    }

    /// <summary>
    /// Compares declared types for exact equality. When no property matches, a field is assumed; if
    /// there is no field either, fi is null and the call throws NullReferenceException.
    /// </summary>
    public virtual bool isType<T>(string fieldOrPropertyName)
    {
        //check to see if we have a property for this guy
        Type t = GetType();
        PropertyInfo pi = t.GetProperty(fieldOrPropertyName);
        if (pi != null)
            return pi.PropertyType == typeof(T);
        else
        {
            FieldInfo fi = t.GetField(fieldOrPropertyName);
            return fi.FieldType == typeof(T);
        }
    }

    /// <summary>
    /// Looks the member up again by name on the runtime type and forwards to the typed overload.
    /// Member kinds other than field and property do nothing.
    /// </summary>
    protected virtual void setValue(MemberInfo mi, object val)
	{
        //2015年11月10日10:59:47 该方法 性能有问题
		Type t = GetType();
        if (mi.MemberType == MemberTypes.Field)
        {
            FieldInfo fi = t.GetField(mi.Name);
            setValue(fi, val);
        }
        else if (mi.MemberType == MemberTypes.Property)
        {
            PropertyInfo pi = t.GetProperty(mi.Name);
            setValue(pi, val);
        }
	}

	/// <summary>
	/// A null pi is ignored. Numbers, enums and dates are parsed from val.ToString(). A bool val is
	/// used directly; otherwise its text must be an integer, and any value above 0 means true, so
	/// text like "true" fails int.Parse and is logged. Colors take three components with alpha left
	/// at 1, so a fourth part is dropped. Any other type, strings included, is assigned as it is.
	/// </summary>
	protected virtual void setValue(PropertyInfo pi, object val)
	{
		if (pi != null)
		{
			Type oType = pi.PropertyType;
			try
			{
                if (typeof(float) == oType)
                {
                    pi.SetValue(this, float.Parse(val.ToString()), null);
                }
                else if (typeof(int) == oType)
                {
                    pi.SetValue(this, int.Parse(val.ToString()), null);
                }
                else if (typeof(bool) == oType)
                {
                    pi.SetValue(this, val is bool ? (bool)val : int.Parse(val.ToString()) > 0 ? true : false, null);
                }
                else if (oType.IsEnum)
                {
                    pi.SetValue(this, Enum.Parse(oType, val.ToString()), null);
                }
                else if (typeof(Color) == oType)
                {
                    string[] strs = val.ToString().Split(',');
                    pi.SetValue(this, val is Color ? (Color)val : new Color(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2])), null);
                }
                else if (typeof(Vector3) == oType)
                {
                    string[] strs = val.ToString().Split(',');
                    pi.SetValue(this, val is Vector3 ? (Vector3)val : new Vector3(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2])), null);
                }
                else if (typeof(DateTime) == oType)
                {
                    string tmp = val.ToString();
                    DateTime t = default_time;
                    if (!string.IsNullOrEmpty(tmp) && tmp != "0")
                    {
                        t = DateTime.Parse(val.ToString());
                    }
                    pi.SetValue(this, t, null);
                }
                else
                {
                    pi.SetValue(this, val, null);
                }
			}
			catch (Exception ex)
			{
               Debug.LogError("PRIVORAObj(" + GetType().Name + ")" + "::setValue:" + pi.Name + " :" + val.ToString() + " ex:" + ex.ToString());
			}
		}
	}

	/// <summary>
	/// Field counterpart of the property overload with the same conversions, except that dates also
	/// fall back to default_time when the text contains "NaN". fi is not checked for null here.
	/// </summary>
	protected virtual void setValue(FieldInfo fi, object val)
	{
        Type oType = fi.FieldType;
        try
        {
            if (typeof(float) == oType)
            {
                fi.SetValue(this, float.Parse(val.ToString()));
            }
            else if (typeof(int) == oType)
            {
                fi.SetValue(this, int.Parse(val.ToString()));
            }
            else if (typeof(bool) == oType)
            {
                fi.SetValue(this, val is bool ? (bool)val : int.Parse(val.ToString()) > 0 ? true : false);
            }
            else if (oType.IsEnum)
            {
                fi.SetValue(this, Enum.Parse(oType, val.ToString()));
            }
            else if (typeof(Color) == oType)
            {
                string[] strs = val.ToString().Split(',');
                fi.SetValue(this, val is Color ? (Color)val : new Color(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2])));
            }
            else if (typeof(Vector3) == oType)
            {
                string[] strs = val.ToString().Split(',');
                fi.SetValue(this, val is Vector3 ? (Vector3)val : new Vector3(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2])));
            }
            else if (typeof(DateTime) == oType)
            {
                string tmp = val.ToString();
                DateTime t = default_time;
                if (!string.IsNullOrEmpty(tmp) && tmp != "0" && tmp.IndexOf("NaN") < 0)
                {
                    t = DateTime.Parse(val.ToString());
                }
                fi.SetValue(this, t);
            }
            else
            {
                //2015年11月10日10:59:47 该方法 性能有问题
                fi.SetValue(this, val);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("PRIVORAObj(" + GetType().Name + ")" + "::setValue:" + fi.Name + " :" + val.ToString() + " ex:" + ex.ToString());
        }
		
	}
    #endregion 属性操作

    /// <summary>
    /// Reads each public field and property of this object and writes it by name into a new T.
    /// Values therefore pass through setValue's conversions, and reference-type values end up
    /// shared by both objects. A name that T lacks makes setValue throw, so T needs every public
    /// member of the source's runtime type.
    /// </summary>
    public virtual T clone<T>() where T : PRIVORAObj, new() 
    {
        T tobj = new T();
        string[] fieldnames = getFieldNames();    
        string[] propertynames = getPropertyNames();
        for (int i = 0; i < fieldnames.Length; i++)
        {
            tobj.setValue(fieldnames[i], getValue(fieldnames[i]));
        }
        for (int i = 0; i < propertynames.Length; i++)
        {
            tobj.setValue(propertynames[i], getValue(propertynames[i]));
        }
        return tobj;
    }

    /// <summary>
    /// Same as clone but copies public fields only, leaving properties as new T() set them.
    /// </summary>
    public virtual T cloneField<T>() where T : PRIVORAObj, new()
    {
        T tobj = new T();
        string[] fieldnames = getFieldNames();
        for (int i = 0; i < fieldnames.Length; i++)
        {
            tobj.setValue(fieldnames[i], getValue(fieldnames[i]));
        }
        return tobj;
    }

}
