/*
 * Holds one red point entry from the server: type, state and an item string that becomes a list of
 * items. InitItems must run first, since it creates the list that AddItems, RemoveItems,
 * isConstains and ClearItems use. Items are matched by type and id only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORARedPoint : PRIVORAAsyncNetEntity
{

    [PRIVORAAsyncResponse]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int state;

    [PRIVORAAsyncResponse]
    public string item;

    public List<PRIVORAItem> items;

    /// <summary>
    /// Expects "type,id,number"; for example "3,1001,5" gives type 3, id 1001 and number 5, and
    /// fields after the third are ignored. Fewer than three fields gives null, and a non-numeric
    /// field makes int.Parse throw.
    /// </summary>
    private PRIVORAItem creatItem(string item)
    {
        // Null or empty text gives no item.
        if (!string.IsNullOrEmpty(item))
        {
            PRIVORAItem _tmpItem = new PRIVORAItem();
            string[] tt = item.Split(',');
            if (tt != null && tt.Length > 2)
            {
                _tmpItem.type = (PRIVORAClassType)int.Parse(tt[0]);
                _tmpItem.id = int.Parse(tt[1]);
                _tmpItem.number = int.Parse(tt[2]);
                return _tmpItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces any earlier list with one holding only the item parsed from the item field, or an
    /// empty list.
    /// </summary>
    public void InitItems()
    {
        items = new List<PRIVORAItem>();
        PRIVORAItem _tmpItem = creatItem(item);
        if (_tmpItem != null)
        {
            items.Add(_tmpItem);
        }


    }

    /// <summary>
    /// Skips strings that do not parse and items whose type and id are already present, even when
    /// the number differs.
    /// </summary>
    public void AddItems(string item)
    {
        PRIVORAItem _tmpItem = creatItem(item);
        if (_tmpItem != null && !isConstains(_tmpItem))
        {
            items.Add(_tmpItem);
        }

    }

    /// <summary>
    /// Removes only the first entry with the same type and id.
    /// </summary>
    public void RemoveItems(PRIVORAItem removeItem)
    {
        PRIVORAItem _tmp = removeItem as PRIVORAItem;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == _tmp.type && items[i].id == _tmp.id)
            {
                items.RemoveAt(i);
                return;
            }
        }

    }

    public bool isConstains(PRIVORAItem newItem)
    {
        foreach (PRIVORAItem gitem in items)
        {
            if (gitem.type == newItem.type &&
               gitem.id == newItem.id)
            {
                return true;
            }
        }
        return false;
    }

    public void ClearItems()
    {
        items.Clear();
    }

}
