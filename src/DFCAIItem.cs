using UnityEngine;
using System;
/// <summary>
/// 回合制战斗AI逻辑行为
/// </summary>
/// 

[Serializable]
public class DFCAIItem : PRIVORATableEnity
{

    /// <summary>
    /// 类名
    /// </summary>
    [PRIVORATableCol]
    public string className;
    /// <summary>
    /// 预留
    /// </summary>
    [PRIVORATableCol]
    public DFCAIItemType baseType;
    /// <summary>
    /// 备注
    /// </summary>
    [PRIVORATableCol]
    public string memo;
    /// <summary>
    /// 根据此名字动态创建
    /// </summary>
    /// <returns></returns>
    public PRIVORABallerAICondition createCondition()
    {
        // className must resolve through Type.GetType and name a PRIVORABallerAICondition with a
        // parameterless constructor. Any failure is logged and gives null.
        try
        {
            return (PRIVORABallerAICondition)Activator.CreateInstance(Type.GetType(className));
        }
        catch
        {
            Debug.Log ("createCondition is failed");
        }
        return null;

    }
}
