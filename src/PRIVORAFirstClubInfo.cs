/*
 * Server-filled club summary holding ids, name, buff ids and an info string; the int ids default
 * to -99.
 */
using UnityEngine;
public class PRIVORAFirstClubInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;//俱乐部id
    [PRIVORAAsyncResponse]
    public string name;//俱乐部名称
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int[] buffArray;
    [PRIVORAAsyncResponse]
    public string clubInfoStr;
}
