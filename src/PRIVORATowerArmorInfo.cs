/*
 * Server-filled record of one equipment item id, defaulting to -99.
 */
using UnityEngine;
public class PRIVORATowerArmorInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int itemId = -99; //装备id
}
