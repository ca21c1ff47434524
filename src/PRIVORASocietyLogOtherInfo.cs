/*
 * Extra log details: another club's id and name, a society name, a declaration, money and a
 * redPackId. No field has a default other than the type's zero or null.
 */
using UnityEngine;


public class PRIVORASocietyLogOtherInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int redPackId;
    [PRIVORAAsyncResponse]
    public int otherClubId;
    [PRIVORAAsyncResponse]
    public string otherClubName;

    [PRIVORAAsyncResponse]
    public string societyName;
    [PRIVORAAsyncResponse]
    public string declaration;
    [PRIVORAAsyncResponse]
    public int societyMoney;
}
