/*
 * Holds server reply fields for an item, its count, a consumed item and count, a discount, a
 * sold-out flag and a countdown.
 */
using System;
using UnityEngine;

public class ItemsContext : CCAsyncNetEntity
{
    [CCAsyncResponse] public ClassType itemType;
    /// <summary>
    /// The -99 defaults stay when a reply leaves these fields unset.
    /// </summary>
    [CCAsyncResponse] public int itemId = -99;
    [CCAsyncResponse] public int itemNumber = -99;
    [CCAsyncResponse] public ClassType consumeItemType;
    [CCAsyncResponse] public int consumeItemNumber = -99;
    [CCAsyncResponse] public int discount = -99;
    [CCAsyncResponse] public bool isSoldOut;
    [CCAsyncResponse] public DateTime countdown = default_time;
}
