/*
 * Describes one club in a society match, with strength, singlePoint and a singleResult array.
 * These records arrive in the oppositeSocietyClubs array and inside PRIVORAOpponentSocietyClub.
 * Int fields default to -99.
 */
using UnityEngine;

public class PRIVORAMatchSocietyClub : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name = string.Empty;
    [PRIVORAAsyncResponse]
    public int level = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int vipLevel = -99;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyPrivilege societyPrivilegeId;
    [PRIVORAAsyncResponse]
    public int strength = -99;
    [PRIVORAAsyncResponse]
    public int singlePoint = -99;
    [PRIVORAAsyncResponse]
    public int[] singleResult;
}
