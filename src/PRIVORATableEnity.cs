/*
 * Abstract PRIVORAEnity subclass that adds only a protected parameterless constructor.
 */
using UnityEngine;
//一条数据
public abstract class PRIVORATableEnity : PRIVORAEnity
{
    protected PRIVORATableEnity() :
        base()
    {

    }    
}
