/*
 * Entities that talk to the server through the Pomelo message queue, with their request and reply
 * fields mapped to JSON by reflection. sync or async builds the request from members tagged with
 * PRIVORAAsyncRequest and enqueues it on PRIVORAPomeloManager.current with onCallback as the reply
 * handler. onCallback fills members tagged with PRIVORAAsyncResponse through unarchive, then
 * clears busy and fires the stored callback. The instance fields busy, errorCode and callback_
 * hold the state of the one request in flight. Server pushes come in through unarchivePush instead
 * and never touch that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;
using Pomelo.DotNetClient;
using DarkTonic.MasterAudio;

/// <summary>
/// Marks the members that ToRequestJson writes into the request body, each under its member name.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORAAsyncRequestAttribute : Attribute
{

}

/// <summary>
/// Marks the members that unarchive fills from a reply and ToResponseJson writes out.
/// unarchiveFromLocal never overwrites them.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false), ComVisible(true)]
public sealed class PRIVORAAsyncResponseAttribute : Attribute
{

}

public abstract class PRIVORAAsyncNetEntity : PRIVORATableEnity
{
    /// <summary>
    /// Route given to every message this instance enqueues, so it must be set before sync runs.
    /// </summary>
    [HideInInspector]
    public string route;
    /// <summary>
    /// Tagged as a response member, so a server value under the key "errorCode" overwrites it. It
    /// is reset to 0 on each send and set to 499 when the reply data is null.
    /// </summary>
    [PRIVORAAsyncResponse]
    [HideInInspector]
    public int errorCode;
    /// <summary>
    /// Held from async until the reply arrives, then cleared so that it fires only once.
    /// </summary>
    private Action<PRIVORAAsyncNetEntity> callback_;
    /// <summary>
    /// True from the enqueue until onCallback runs. While it is set, this instance refuses any new
    /// request.
    /// </summary>
    public bool busy { get; private set; }
    /// <summary>
    /// Any nonzero code counts as an error, including the local 499.
    /// </summary>
    public bool hasServerError { get { return errorCode != 0; } }

    /// <summary>
    /// 异步请求[yield return sync()]
    /// </summary>
    /// <returns></returns>
    public IEnumerator sync()
    {
        // A second sync call on a busy instance only logs a warning and ends at once. It does not
        // wait for the request already pending.
        if (busy)
        {
            Debug.LogWarning(string.Format("PRIVORAAsyncNetEntity({0})::sync: current ins is busy!", GetType().Name));
            yield break;
        }
        // No callback is passed, because the coroutine polls busy instead.
        async(null);
        // Yields one frame end at a time for as long as busy stays true, and only onCallback
        // clears it.
        while (busy)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 异步请求[async(callback)]
    /// </summary>
    /// <returns></returns>
    private bool async(Action<PRIVORAAsyncNetEntity> callback)
    {
        // Returns false and sends nothing while a request is pending.
        if (busy)
        {
            return false;
        }

        PRIVORAPomeloMessage msg = new PRIVORAPomeloMessage();
        msg.message = ToRequestJson();
        msg.action = onCallback;
        msg.route = route;
        // busy is set and errorCode reset before the message is queued.
        busy = true;
        errorCode = 0;
        PRIVORAPomeloManager.current.Enqueue(msg);
        callback_ = callback;
        return true;
    }

    /// <summary>
    /// A non-null reply is unarchived into the response members, and a null reply sets errorCode to
    /// 499. busy is cleared before the callback runs, so the callback sees the finished state.
    /// </summary>
    private void onCallback(JsonObject data)
    {
        if(data != null)
        {
            unarchive(data);
        }
        else
        {
            errorCode = 499;
        }
        busy = false;
        if(callback_ != null)
        {
            callback_(this);
            callback_ = null;
        }
    }

    /// <summary>
    /// Pushed data first goes through the manager's decrypt. A null result leaves the entity
    /// unchanged. busy, errorCode and the callback are not touched.
    /// </summary>
    public void unarchivePush(JsonObject data)
    {
        var newData = PRIVORAPomeloManager.current.decrypt(data);
        if(newData != null)
        {
			unarchive(newData);
        }
    }

    /// <summary>
    /// Copies table-column members from the table row with this type and id. The factory throws
    /// PRIVORANotfoundException when no row has that id, and this method does not catch it.
    /// </summary>
    protected virtual void unarchiveFromLocal()
    {
        Type classType = GetType();
        int id = this.id;
        var entity = PRIVORAEntityFactory.create(classType, id);
        if(entity == null)
        {
            return;
        }
        Type type = this.GetType();
        foreach (MemberInfo mb in this.GetType().GetMembers())
        {
            Attribute[] attA = (Attribute[])mb.GetCustomAttributes(typeof(PRIVORATableColAttribute), false);
            Attribute[] attB = (Attribute[])mb.GetCustomAttributes(typeof(PRIVORAAsyncResponseAttribute), false);
            // Skips members that are not table columns, and members that are also response-tagged,
            // so those keep the value the server sent.
            if (attA.Length == 0 || attB.Length > 0)
            {
                continue;
            }

            if (mb.MemberType == MemberTypes.Field || mb.MemberType == MemberTypes.Property)
            {
                // Both lookups run by name, and the member kind decides which of the two is used.
                FieldInfo fi = type.GetField(mb.Name);
                PropertyInfo pi = type.GetProperty(mb.Name);

                if (mb.MemberType == MemberTypes.Field)
                {
                    object valueObj = fi.GetValue(entity);
                    setValue(fi, valueObj);
                }
                else
                {
                    object valueObj = pi.GetValue(entity, null);
                    setValue(pi, valueObj);
                }
            }
        }
    }

    /// <summary>
    /// Fills each public response-tagged member from the value under its own name in data. A nested
    /// entity is built and filled recursively, an array is rebuilt element by element, and any
    /// other value is handed over as its string form.
    /// </summary>
    protected internal virtual void unarchive(JsonObject data)
    {
        Type type = this.GetType();
        foreach (MemberInfo mb in this.GetType().GetMembers())
        {
            Attribute[] attB = (Attribute[])mb.GetCustomAttributes(typeof(PRIVORAAsyncResponseAttribute), false);

            if (attB.Length <= 0)
            {
                continue;
            }

            // A key that is missing or holds JSON null leaves the member with its current value.
            string val = (data.ContainsKey(mb.Name) && data[mb.Name] != null) ? data[mb.Name].ToString() : null;
            if (val == null)
            {
                continue;
            }

            if (mb.MemberType == MemberTypes.Field || mb.MemberType == MemberTypes.Property)
            {
                FieldInfo fi = type.GetField(mb.Name);
                PropertyInfo pi = type.GetProperty(mb.Name);
                Type valueType = mb.MemberType == MemberTypes.Field ? fi.FieldType : pi.PropertyType;
                // getRealValue is tried first with the raw string. Only when it returns null is a
                // new instance created and filled from the nested JSON object.
                if (valueType.IsClass && valueType.IsSubclassOf(typeof(PRIVORAAsyncNetEntity)))
                {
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
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // member's type.
                        object tehMatchObj = Activator.CreateInstance(valueType);
                        if(mb.MemberType == MemberTypes.Field)
						{
							fi.SetValue(this, tehMatchObj);
						}
						else
						{
							pi.SetValue(this, tehMatchObj, null);
						}
                        (tehMatchObj as PRIVORAAsyncNetEntity).unarchive(data[mb.Name] as JsonObject);
                        // Types marked with PRIVORASyncAllAttribute also pull their table columns
                        // by the id just received, so id must be among the response fields it
                        // fills.
                        if (valueType.GetCustomAttributes(typeof(PRIVORASyncAllAttribute), false).Length > 0)
                        {
                            (tehMatchObj as PRIVORAAsyncNetEntity).unarchiveFromLocal();
                        }
                    }
                }
                else if (valueType.IsArray)
                {
                    Type elementType = valueType.GetElementType();
                    // A new array sized to the JSON array's count replaces the member's old array
                    // whole.
                    JsonArray ja = data[mb.Name] as JsonArray;
                    object valueObj = new object();
                    // Invoking CreateInstance on an array type calls its constructor with the
                    // length, here ja.Count.
                    valueObj = valueType.InvokeMember("Set", BindingFlags.Default | BindingFlags.CreateInstance, null, null, new object[] {ja.Count});

                    MethodInfo setValue = valueType.GetMethod("SetValue", new Type[] { typeof(object), typeof(int) });

                    for (int i = 0; i < ja.Count; i++)
                    {
                        object value = ja[i];
                        // Entity elements are each filled recursively and also pulled from the
                        // table when their type carries PRIVORASyncAllAttribute.
                        if (elementType.IsSubclassOf(typeof(PRIVORAAsyncNetEntity)))
                        {
                            object t = Activator.CreateInstance(elementType);
                            (t as PRIVORAAsyncNetEntity).unarchive(value as JsonObject);
							if(elementType.GetCustomAttributes(typeof(PRIVORASyncAllAttribute), false).Length > 0)
							{
								(t as PRIVORAAsyncNetEntity).unarchiveFromLocal();
							}
                            setValue.Invoke(valueObj, new object[] {t, i});
                        }
                        else
                        {
                            // JSON integers arrive as long and are narrowed to int. For example
                            // 42L becomes 42, while a value outside the int range makes int.Parse
                            // throw. Other values are stored as they arrive.
                            if(value.GetType() == typeof(long))
                            {
                                value = int.Parse(value.ToString());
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
                    // Plain members get the string form of the value through the inherited
                    // setValue.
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

    /// <summary>
    /// Serializes the response-tagged members, nested entities included.
    /// </summary>
    public virtual JsonObject ToResponseJson()
    {
        return ToJson<PRIVORAAsyncResponseAttribute>();
    }

    /// <summary>
    /// Builds the body that async sends, from the request-tagged members.
    /// </summary>
    public virtual JsonObject ToRequestJson()
    {
        return ToJson<PRIVORAAsyncRequestAttribute>();
    }

    /// <summary>
    /// Writes each public field or property that carries T under its member name. Nested entities
    /// and entity array elements recurse with the same T, so only their own T-tagged members
    /// appear.
    /// </summary>
    protected virtual JsonObject ToJson<T>() where T : Attribute
    {
        JsonObject data = new JsonObject();
        Type type = GetType();
        foreach (MemberInfo mb in GetType().GetMembers())
        {
            Attribute[] att = (Attribute[])mb.GetCustomAttributes(typeof(T), false);

            if (att.Length <= 0)
            {
                continue;
            }

            // Members of other kinds that carry T are skipped.
            if (mb.MemberType != MemberTypes.Field && mb.MemberType != MemberTypes.Property)
            {
                continue;
            }

            FieldInfo fi = type.GetField(mb.Name);
            PropertyInfo pi = type.GetProperty(mb.Name);
            Type valueType = mb.MemberType == MemberTypes.Field ? fi.FieldType : pi.PropertyType;

            object valueObj;
            if (mb.MemberType == MemberTypes.Field)
            {
                valueObj = fi.GetValue(this);
            }
            else
            {
                valueObj = pi.GetValue(this, null);
            }

            if (valueType.IsClass && valueType.IsSubclassOf(typeof(PRIVORAAsyncNetEntity)))
            {
                // A null nested entity is left out of the JSON rather than written as null.
                if (valueObj != null)
                {
                    data[mb.Name] = (valueObj as PRIVORAAsyncNetEntity).ToJson<T>();
                }
            }
            else if (valueType.IsArray)
            {
                Type elementType = valueType.GetElementType();
                // A null array member is left out of the JSON, like a null nested entity.
                if (valueObj == null)
                {
                    continue;
                }
                // The length and each element are read through reflection, so any array element
                // type works.
                int arrLength = (int)valueType.InvokeMember("get_Length", BindingFlags.Default | BindingFlags.InvokeMethod, null, valueObj, null);
                JsonArray ja = new JsonArray();
                for (int i = 0; i < arrLength; i++)
                {
                    object value = valueType.InvokeMember("GetValue", BindingFlags.Default | BindingFlags.InvokeMethod, null, valueObj, new object[] { i });
                    if (elementType.IsSubclassOf(typeof(PRIVORAAsyncNetEntity)))
                    {
                        JsonObject it = (value as PRIVORAAsyncNetEntity).ToJson<T>();
                        ja.Add(it);
                    }
                    else
                    {
                        ja.Add(value);
                    }
                }
                data[mb.Name] = ja;
            }
            else 
            {
                // Plain values are stored as the raw object, including null.
                data[mb.Name] = valueObj;
            }
        }
        return data;
    }
}
