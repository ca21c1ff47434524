/*
 * Sends a request built from the entity's own fields and fills the entity back from the reply, one
 * request per instance at a time. sync calls async, which builds a CCPomeloMessage from
 * ToRequestJson, marks the instance busy and enqueues the message with CCPomeloManager. The
 * coroutine then waits frame by frame until onCallback clears busy. onCallback fills the entity
 * through unarchive, or sets errorCode 499 on a null reply, then runs and clears the optional
 * callback. unarchive converts each CCAsyncResponse value, recursing into nested entities and
 * arrays; types marked CCSyncAll are then topped up from their table row by unarchiveFromLocal.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;
using SimpleJson;
using System.Collections.Generic;
using System;

/// <summary>
/// Base for entities filled from server replies. Only members tagged CCAsyncResponse are read back,
/// and only CCAsyncRequest members are sent.
/// </summary>
public abstract class CCAsyncNetEntity : CCTableEnity
{
    /// <summary>
    /// Reset to 0 as each request starts. It is filled from the reply when the server sends one, or
    /// set to 499 for a null reply. Any non-zero value makes hasServerError true.
    /// </summary>
    [CCAsyncResponse]
    [HideInInspector]
    public int errorCode;
    /// <summary>
    /// Server route the message is sent to; the wrapper subclasses set it in their constructors.
    /// </summary>
    [HideInInspector]
    public string route;

    /// <summary>
    /// True from the moment async enqueues a message until onCallback runs. While it is set,
    /// further requests on this instance are refused.
    /// </summary>
    public bool busy { get; private set; }

    public bool hasServerError
    {
        get
        {
            return errorCode != 0;
        }
    }

    /// <summary>
    /// One-shot callback stored by async and cleared right after onCallback calls it; sync passes
    /// none.
    /// </summary>
    System.Action<CCAsyncNetEntity> callback_;

    /// <summary>
    /// A sync started while busy only logs a warning and ends at once. It leaves the running
    /// request alone, and that caller resumes before the reply is handled.
    /// </summary>
    public System.Collections.IEnumerator sync()
    {
        if (busy)
        {
            Debug.LogWarning(
                string.Format("CCAsyncNetEntity({0})::sync: current ins is busy!",
                    GetType().Name));
            yield break;
        }
        async();

        // busy is cleared only in onCallback, so this loop ends at the first frame end after the
        // reply is handled.
        while (busy)
        {
            yield return new WaitForEndOfFrame();

        }
    }

    /// <summary>
    /// Returns false without sending when busy. The body is taken from the fields at this moment,
    /// so later changes are not sent. errorCode is reset so an earlier error does not carry into
    /// this reply.
    /// </summary>
    bool async(System.Action<CCAsyncNetEntity> callback = null)
    {
        if (busy)
        {
            return false;
        }
        var msg = new CCPomeloMessage();
        msg.message = ToRequestJson();
        msg.action = onCallback;
        msg.route = route;
        busy = true;
        errorCode = 0;
        CCPomeloManager.current.Enqueue(msg);
        callback_ = callback;
        return true;
    }

    /// <summary>
    /// A null reply counts as the server being offline: nothing is unarchived and errorCode becomes
    /// 499. busy is cleared before the callback runs.
    /// </summary>
    void onCallback(JsonObject data)
    {
        if (null != data)
        {
            unarchive(data);
        }
        else
        {
            errorCode = 499; // client handle server offline error
        }

        busy = false;
        if (null != callback_)
        {
            callback_(this);
            callback_ = null;
        }


    }

    /// <summary>
    /// Maps a card id back to its table id by removing an offset. The checks are strict: 20005 → 5,
    /// 10005 → 5, while 10000 stays 10000.
    /// </summary>
    private int mRentIdAdds = 10000;
    private int mSysRentIdAdds = 20000;
    private int mGetNormalIdByCardId(int cardId)
    {
        if (cardId > mSysRentIdAdds)
            return cardId - mSysRentIdAdds;
        if (cardId > mRentIdAdds)
            return cardId - mRentIdAdds;

        return cardId;
    }
    /// <summary>
    /// Copies table columns from the row with this entity's id. Only members tagged CCTableCol
    /// without CCAsyncResponse are copied, so values just read from the server are never
    /// overwritten.
    /// </summary>
    protected virtual void unarchiveFromLocal()
    {
        Type type = GetType();
        int fid = id;

        // The class name must be exactly Card, so a subclass with another name keeps its raw id.
        if(type.Name.Equals("Card"))//类名字相等则是card
        {
            fid = mGetNormalIdByCardId(id);
        }
        // create throws CCNotfoundException when no row matches, so the null check below never
        // catches a missing row.
        CCEnity netData = CCEntityFactory.create(type, fid);
        if (null == netData)
        {
            return;
        }

        var refType = GetType();

        foreach (MemberInfo member in GetType().GetMembers())
        {
            object[] attributes = member.GetCustomAttributes(typeof(CCTableColAttribute), false);
            object[] response = member.GetCustomAttributes(typeof(CCAsyncResponseAttribute), false);
            if (attributes.Length > 0 && response.Length == 0)
            {
                if (member.MemberType == MemberTypes.Field ||
                    member.MemberType == MemberTypes.Property)
                {
                    // Both lookups go by name, and only the one matching the member kind is used;
                    // GetMembers lists public members only.
                    FieldInfo field = refType.GetField(member.Name);
                    PropertyInfo prop = refType.GetProperty(member.Name);
                    if (member.MemberType == MemberTypes.Field)
                    {
                        // The value is read from the table row instance and written into this one
                        // through the inherited setValue.
                        object value = field.GetValue(netData);
                        setValue(field, value);
                    }
                    else
                    {
                        object value = prop.GetValue(netData, null);
                        setValue(prop, value);
                    }

                }
            }
        }
    }


    /// <summary>
    /// Members whose key is missing or null in data keep their current values, such as the -99
    /// defaults some subclasses set. Each value is first turned into a string. Nested entities and
    /// arrays then go back to data for the raw JSON.
    /// </summary>
    protected internal virtual void unarchive(JsonObject data)
    {
        Type type = GetType();
        foreach (MemberInfo member in GetType().GetMembers())
        {
            object[] attributes = member.GetCustomAttributes(typeof(CCAsyncResponseAttribute), false);
            if (attributes.Length > 0)
            {
                var value = data.ContainsKey(member.Name) && null != data[member.Name] ?
                    data[member.Name].ToString() : null;
                if (null != value)
                {

                    if (member.MemberType == MemberTypes.Field ||
                        member.MemberType == MemberTypes.Property)
                    {
                        FieldInfo field = type.GetField(member.Name);
                        PropertyInfo prop = type.GetProperty(member.Name);

                        Type realType = member.MemberType == MemberTypes.Field ?
                            field.FieldType : prop.PropertyType;

                        // Nested entities: if getRealValue gives no value, a new instance is made
                        // and filled from the sub-object, then completed from the table when its
                        // class has CCSyncAll.
                        if (realType.IsClass && realType.IsSubclassOf(typeof(CCAsyncNetEntity)))
                        {
                            // When getRealValue returns an object for the string form, it is
                            // stored as it is and the sub-object is not parsed.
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
                                // Otherwise a new instance, built through its parameterless
                                // constructor, replaces whatever the member held. A nested entity
                                // is never merged into an existing one.
                                object nestedEntity = Activator.CreateInstance(realType);
                                if (member.MemberType == MemberTypes.Field)
                                {
                                    field.SetValue(this, nestedEntity);
                                }
                                else
                                {
                                    prop.SetValue(this, nestedEntity, null);
                                }

                                ((CCAsyncNetEntity)nestedEntity).unarchive(data[member.Name] as JsonObject);
                                // CCSyncAll is looked up on the nested type itself without
                                // inheritance. The table fill runs after the server values and
                                // touches only non-response columns.
                                var subs = realType.GetCustomAttributes(typeof (CCSyncAllAttribute),false);
                                if (subs.Length > 0)
                                {
                                    ((CCAsyncNetEntity)nestedEntity).unarchiveFromLocal();
                                }
                            }

                        }
                        else if (realType.IsArray)
                        {
                            // The array is rebuilt at the JSON array's length and replaces the old
                            // one, so an empty JSON array gives a zero-length array rather than
                            // null.
                            Type underlyingType = realType.GetElementType();
                            JsonArray valueList = data[member.Name] as JsonArray;
                            object arr = new object();
                            // CreateInstance on an array type calls its length constructor, giving
                            // an array of default elements.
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
                                // Each entity element is built fresh and filled from its own JSON
                                // object, with the same CCSyncAll table top-up as a single nested
                                // entity.
                                if (underlyingType.IsSubclassOf(typeof(CCAsyncNetEntity)))
                                {
                                    object elementEntity = Activator.CreateInstance(underlyingType);

                                    ((CCAsyncNetEntity)elementEntity).unarchive(item as JsonObject);
                                    var subs = underlyingType.GetCustomAttributes(typeof(CCSyncAllAttribute), false);
                                    if (subs.Length > 0)
                                    {
                                        ((CCAsyncNetEntity)elementEntity).unarchiveFromLocal();
                                    }
                                    setValueMethod.Invoke(arr, new object[] { elementEntity, i });
                                }
                                else
                                {
                                    // JSON integers arrive as Int64 and are narrowed through their
                                    // text (42L → "42" → 42) so int[] members can hold them. Other
                                    // item types are stored unchanged.
                                    if (item.GetType() == typeof(System.Int64))
                                    {
                                        item = int.Parse(item.ToString());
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
                            // All other member types go to setValue with the string form of the
                            // value.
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

    public virtual JsonObject ToResponseJson()
    {
        return ToJson<CCAsyncResponseAttribute>();
    }

    /// <summary>
    /// async uses this for the outgoing message body, so only CCAsyncRequest members are sent.
    /// </summary>
    public virtual JsonObject ToRequestJson()
    {
        return ToJson<CCAsyncRequestAttribute>();
    }
    /// <summary>
    /// Walks the public members tagged T and writes each one under its own name. Nested entities
    /// and entity array elements are written with the same T, so their members appear only if they
    /// also carry T. Null nested entities and null arrays are left out.
    /// </summary>
    protected virtual JsonObject ToJson<T>() where T : Attribute
    {
        var json = new JsonObject();
        var type = GetType();
        foreach (MemberInfo member in GetType().GetMembers())
        {
            object[] attributes = member.GetCustomAttributes(typeof(T), false);
            if (attributes.Length > 0)
            {
                if (member.MemberType == MemberTypes.Field ||
                    member.MemberType == MemberTypes.Property)
                {
                    FieldInfo field = type.GetField(member.Name);
                    PropertyInfo prop = type.GetProperty(member.Name);
                    Type realType = member.MemberType == MemberTypes.Field ?
                        field.FieldType : prop.PropertyType;
                    object value;
                    if (member.MemberType == MemberTypes.Field)
                    {
                        value = field.GetValue(this);
                    }
                    else
                    {
                        value = prop.GetValue(this, null);
                    }

                    if (realType.IsClass && realType.IsSubclassOf(typeof(CCAsyncNetEntity)))
                    {
                        if (null != value)
                        {
                            json[member.Name] = ((CCAsyncNetEntity)value).ToJson<T>();
                        }
                    }
                    else if (realType.IsArray)
                    {
                        Type underlyingType = realType.GetElementType();
                        // A null array member is left out.
                        if (null == value)
                        {
                            continue;
                        }
                        // The length and the elements are read through reflection on the array
                        // type, so any element type works.
                        int valueLen = (int)realType.InvokeMember(
                            "get_Length",
                            BindingFlags.InvokeMethod,
                            null,
                            value,
                            null
                        );
                        JsonArray list = new JsonArray();
                        for (int i = 0; i < valueLen; i++)
                        {
                            object item = realType.InvokeMember(
                                "GetValue",
                                BindingFlags.InvokeMethod,
                                null,
                                value,
                                new object[] { i }
                            );
                            if (underlyingType.IsSubclassOf(typeof(CCAsyncNetEntity)))
                            {
                                JsonObject content = ((CCAsyncNetEntity)item).ToJson<T>();

                                list.Add(content);
                            }
                            else
                            {
                                list.Add(item);
                            }
                        }
                        json[member.Name] = list;
                    }
                    else
                    {
                        // Scalars, enums and dates are stored as the raw object, with no
                        // conversion, including nulls.
                        json[member.Name] = value;
                    }
                }
            }
        }
        return json;
    }
}
