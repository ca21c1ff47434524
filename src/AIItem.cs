/*
 * Builds a BallerAICondition by reflection from the type named in className; an unknown type, a
 * failed cast or a constructor error is logged and gives null.
 */
using System;
using UnityEngine;

[Serializable]
public class AIItem : CCTableEnity
{
    [CCTableCol]
	public string className;
    [CCTableCol]
	public AIItemType baseType;
    
    [CCTableCol]
    public string memo;

    public BallerAICondition createCondition()
    {
        try{
            return (BallerAICondition)Activator.CreateInstance(Type.GetType(this.className));
        }catch{
            Debug.Log("createCondition is failed");
        }
        return null;
    }
}
