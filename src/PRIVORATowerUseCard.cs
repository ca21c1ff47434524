/*
 * Server-filled usage count for one training card id; both fields default to -99.
 */
using UnityEngine;
public class PRIVORATowerUseCard : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int cardId = -99; //训练卡ID
    [PRIVORAAsyncResponse]
    public int useNum = -99; //使用次数
}
