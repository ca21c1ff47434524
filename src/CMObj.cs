/*
 * Reflection base for data objects. Members are found by name among public fields and properties,
 * read with getValue and written with setValue, which converts text into int, float, bool, enum,
 * Color, Vector3 or DateTime before assigning. ToString, clone and cloneField reuse the same name
 * lists, and getSerializMemberNames picks members carrying a given attribute. Unknown names throw,
 * while conversion failures in the typed setters are only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;


public class CMObj
{
	/// <summary>
	/// Shared -99 sentinel; being protected, it is not among the names getFieldNames returns.
	/// </summary>
	protected const int default_value = -99;

	/// <summary>
	/// Produces "[TypeName]:: a:1 b:x", fields then properties, each prefixed by a space; every
	/// property getter runs and null values print as nothing.
	/// </summary>
	public override string ToString ()
	{
		string[] fieldNames = getFieldNames ();
		string desc = string.Empty;
		for (int k = 0; k < fieldNames.Length; k++) {
			desc += " " + fieldNames [k] + ":" + getValue (fieldNames [k]);
		}
		
		string[] propertyNames = getPropertyNames ();
		for (int k = 0; k < propertyNames.Length; k++) {
			desc += " " + propertyNames [k] + ":" + getValue (propertyNames [k]);
		}
		
		return "[" + GetType ().Name + "]::" + desc;
	}
	
	/// <summary>
	/// Calls object.ToString, yielding the full type name and bypassing the override above.
	/// </summary>
	public string ezd ()
	{
		return base.ToString ();	
	}
	
	public string[] getFieldNames ()
	{
		// GetMembers with default flags returns public members only, so protected and private
		// fields never appear.
		MemberInfo[] infos = GetType ().GetMembers ();
		List<string> names = new List<string> ();
		foreach (MemberInfo info in infos) {
			if (info.MemberType == System.Reflection.MemberTypes.Field) {
				names.Add (info.Name);
			}
		}
		return names.ToArray ();
	}

	public string[] getPropertyNames ()
	{
		MemberInfo[] infos = GetType ().GetMembers ();
		List<string> names = new List<string> ();
		foreach (MemberInfo info in infos) {
			if (info.MemberType == System.Reflection.MemberTypes.Property) {
				names.Add (info.Name);
			}
		}
		return names.ToArray ();
	}
	
	public string[] getSerializMemberNames (bool inherit = false)
	{
		MemberInfo[] infos = GetType ().GetMembers ();
		List<string> names = new List<string> ();
		foreach (MemberInfo info in infos) {			
			if (info.GetCustomAttributes (typeof(CMTableColAttribute), inherit).Length > 0)
				names.Add (info.Name);
		}
		return names.ToArray ();
	}
	
	/// <summary>
	/// Declared types must equal TCol exactly: on CMChannelData with CMTableColAttribute and string
	/// this lists uname, upwd and cuid; fields come before properties.
	/// </summary>
	public string[] getSerializMemberNames <TAttri, TCol>(bool inherit = false)
	{
		
		List<string> names = new List<string> ();
		FieldInfo[] fields = GetType ().GetFields ();
		foreach (FieldInfo info in fields) {			
			if (info.FieldType == typeof(TCol) && info.GetCustomAttributes (typeof(TAttri), inherit).Length > 0)
				names.Add (info.Name);
		}
		
		PropertyInfo[] propertys = GetType ().GetProperties ();
		foreach (PropertyInfo info in propertys) {			
			if (info.PropertyType == typeof(TCol) && info.GetCustomAttributes (typeof(TAttri), inherit).Length > 0)
				names.Add (info.Name);
		}
		return names.ToArray ();
	}
	
	/// <summary>
	/// Splits on commas and parses with float.Parse under the current culture: RangeData needs two
	/// parts, Vector3 three, Color three or four with alpha defaulting to 1, so "1,0.5,0" gives
	/// Color(1,0.5,0,1); other types return null and too few parts throw.
	/// </summary>
	protected object getRealValue (System.Type fitype, string val)
	{
		if (fitype == typeof(RangeData)) {
			string[] ss = val.Split (',');
			return new RangeData (float.Parse (ss [0]), float.Parse (ss [1]));
		} else if (fitype == typeof(Vector3)) {
			string[] ss = val.Split (',');
			return new Vector3 (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2]));
		} else if (fitype == typeof(Color)) {
			string[] ss = val.Split (',');
			return new Color (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2]), ss.Length > 3 ? float.Parse (ss [3]) : 1f);
		}
		return null;
	}

	/// <summary>
	/// A property wins over a field; an unknown name throws, while a bad value is logged by the
	/// typed setter and the member keeps its old value.
	/// </summary>
	public virtual void setValue (string fieldOrPropertyName, object value)
	{
		System.Type type = GetType ();
		PropertyInfo pi = type.GetProperty (fieldOrPropertyName);
		if (pi != null) {
			setValue (pi, value);	
		} else {
			FieldInfo fi = type.GetField (fieldOrPropertyName);
			if (fi != null) {
				setValue (fi, value);
			} else
				throw new Exception (string.Format ("Field or property:{0}, not found", fieldOrPropertyName));
		}
	}
		
	public virtual bool existMember(string name)
	{
		System.Type type = GetType ();
		PropertyInfo pi = type.GetProperty (name);
		FieldInfo fi = type.GetField (name);
		return pi != null || fi != null;
	}

	public virtual object getValue (string fieldOrPropertyName)
	{
		System.Type type = GetType ();
		PropertyInfo pi = type.GetProperty (fieldOrPropertyName);
		if (pi != null) {
			return	pi.GetValue (this, null);	
		} else {
			FieldInfo fi = type.GetField (fieldOrPropertyName);
			if (fi != null) {
				return fi.GetValue (this);
			} else
				throw new Exception (string.Format ("Field or property:{0}, not found", fieldOrPropertyName));
		}
	}

	/// <summary>
	/// The cast unboxes exactly, so reading an int field with getValue&lt;float&gt; throws
	/// InvalidCastException instead of converting.
	/// </summary>
	public virtual T getValue<T> (string fieldOrPropertyName)
	{
		System.Type type = GetType ();
		PropertyInfo pi = type.GetProperty (fieldOrPropertyName);
		if (pi != null) {
			return	(T)pi.GetValue (this, null);	
		} else {
			FieldInfo fi = type.GetField (fieldOrPropertyName);
			if (fi != null) {
				return (T)fi.GetValue (this);
			} else
				throw new Exception (string.Format ("Field or property:{0}, not found", fieldOrPropertyName));
		}
	}
	
	/// <summary>
	/// Precondition: the name must be a public property or field; there is no not-found message
	/// here.
	/// </summary>
	public virtual bool isType<T> (string fieldOrPropertyName)
	{
		System.Type type = GetType ();
		PropertyInfo pi = type.GetProperty (fieldOrPropertyName);
		if (pi != null) {
			return pi.PropertyType == typeof(T);
		} else {
			FieldInfo fi = type.GetField (fieldOrPropertyName);
			return fi.FieldType == typeof(T);
		}
	}
	
	/// <summary>
	/// Re-resolves the member by name on this object's type, so a MemberInfo from another type
	/// works if the name matches; methods and other kinds are ignored.
	/// </summary>
	protected virtual void setValue (MemberInfo mi, object val)
	{
		System.Type type = GetType ();
		if (mi.MemberType == MemberTypes.Field) {
			FieldInfo fi = type.GetField (mi.Name);
			setValue (fi, val);
		} else if (mi.MemberType == MemberTypes.Property) {
			PropertyInfo pi = type.GetProperty (mi.Name);
			setValue (pi, val);
		}
	}
	
	/// <summary>
	/// Rules: float and int parse val's text; bool takes a bool or integer text where "2" is true
	/// and "0" false; enums parse by name or number; Color and Vector3 accept that type or "x,y,z"
	/// text, Color getting alpha 1; DateTime maps "" and "0" to default_time; anything else is
	/// assigned as is and must already match.
	/// </summary>
	protected virtual void setValue (PropertyInfo pi, object val)
	{
		if (pi != null) {
			System.Type propType = pi.PropertyType;
			try {
				if (typeof(float) == propType) {
					pi.SetValue (this, float.Parse (val.ToString ()), null);
				} else if (typeof(int) == propType) {
					pi.SetValue (this, int.Parse (val.ToString ()), null);
				} else if (typeof(bool) == propType) {
					pi.SetValue (this, val is bool ? (bool)val : int.Parse (val.ToString ()) > 0, null);
				} else if (propType.IsEnum) {
					pi.SetValue (this, Enum.Parse (propType, val.ToString ()), null);
				}  else if (typeof(Color) == propType) {	
					string[] ss = val.ToString ().Split (',');
					pi.SetValue (this, val is Color ? (Color)val : new Color (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2])), null);
				} else if (typeof(Vector3) == propType) {
					string[] ss = val.ToString ().Split (',');
					pi.SetValue (this, val is Vector3 ? (Vector3)val : new Vector3 (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2])), null);
				} else if (typeof(DateTime) == propType) {
					string ss=val.ToString();
					DateTime t=default_time;
					if(!string.IsNullOrEmpty(ss)&&ss!="0"){
						t=DateTime.Parse (val.ToString ());
					}
					pi.SetValue (this,t, null);
				} else {
					pi.SetValue (this, val, null);
				}
			} catch (Exception ex) {
				Debug.LogError ("CMObj(" + GetType ().Name + ")::setValue:" + pi.Name + " :" + val.ToString () + " ex:" + ex.ToString ());
			}
		}
	}
	
	/// <summary>
	/// Sentinel time for empty or "0" DateTime input in both setters.
	/// </summary>
	protected static readonly System.DateTime default_time = new System.DateTime(2010, 1, 1, 1, 1, 1);
	protected virtual void setValue (FieldInfo fi, object val)
	{
		System.Type propType = fi.FieldType;
		try {
			if (typeof(float) == propType) {
				fi.SetValue (this, float.Parse (val.ToString ()));
			} else if (typeof(int) == propType) {
				fi.SetValue (this, int.Parse (val.ToString ()));
			} else if (typeof(bool) == propType) {
				fi.SetValue (this, val is bool ? (bool)val : int.Parse (val.ToString ()) > 0);
			} else if (propType.IsEnum) {
				fi.SetValue (this, Enum.Parse (propType, val.ToString ()));
			}  else if (typeof(Color) == propType) {	
				string[] ss = val.ToString ().Split (',');
				fi.SetValue (this, val is Color ? (Color)val : new Color (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2])));
			} else if (typeof(Vector3) == propType) {
				string[] ss = val.ToString ().Split (',');
				fi.SetValue (this, val is Vector3 ? (Vector3)val : new Vector3 (float.Parse (ss [0]), float.Parse (ss [1]), float.Parse (ss [2])));
			} else if (typeof(DateTime) == propType) {
				string ss=val.ToString();
				DateTime t=default_time;
				if(!string.IsNullOrEmpty(ss)&&ss!="0"){
					t=DateTime.Parse (val.ToString ());
				}
				fi.SetValue (this,t);
			} else {
				fi.SetValue (this, val);
			}
		} catch (Exception ex) {
			Debug.LogError ("CMObj(" + GetType ().Name + ")::setValue:" + fi.Name + " :" + val.ToString () + " ex:" + ex.ToString ());
		}
	}
	
	/// <summary>
	/// Copies public fields then properties by name into a new T through the converting setters;
	/// references are shared, a name missing from T throws, and read-only properties log an error.
	/// </summary>
	public virtual T clone<T>() where T:CMObj, new()
	{
		T copy = new T ();
		string[] fieldNames = getFieldNames ();
		string[] propertyNames = getPropertyNames ();
		for (int k = 0; k < fieldNames.Length; k++) {
			copy.setValue (fieldNames [k], getValue (fieldNames [k]));
		}
		
		for (int k = 0; k < propertyNames.Length; k++) {
			copy.setValue (propertyNames [k], getValue (propertyNames [k]));
		}
		return copy;
	}
	
	public virtual T cloneField<T>() where T:CMObj, new()
	{
		T copy = new T ();
		string[] fieldNames = getFieldNames ();
		for (int k = 0; k < fieldNames.Length; k++) {
			copy.setValue (fieldNames [k], getValue (fieldNames [k]));
		}
		return copy;
	}
}
