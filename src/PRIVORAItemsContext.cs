/*
 * Holds one item entry filled from an async response: what is granted, what it consumes, a
 * discount, a sold-out flag and a countdown time.
 */
using System;
using UnityEngine;

public class PRIVORAItemsContext : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public PRIVORAClassType itemType;
    /// <summary>
    /// The -99 values are defaults that stay in place until a response sets the field.
    /// </summary>
    [PRIVORAAsyncResponse] public int itemId = -99;
    [PRIVORAAsyncResponse] public int itemNumber = -99;
    [PRIVORAAsyncResponse] public PRIVORAClassType consumeItemType;
    [PRIVORAAsyncResponse] public int consumeItemNumber = -99;
    [PRIVORAAsyncResponse] public int discount = -99;
    [PRIVORAAsyncResponse] public bool isSoldOut;
    [PRIVORAAsyncResponse] public DateTime countdown = PRIVORAObj.default_time; 
}
