/*
 * One team in the society match status. isMatching reads its curStage, and both curStage and
 * myEnter default to -99.
 */
using UnityEngine;

public class PRIVORASocietyMatchTeam : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int teamId;
    [PRIVORAAsyncResponse]
    public int[] clubIds;
    [PRIVORAAsyncResponse]
    public int curStage = -99;
    [PRIVORAAsyncResponse]
    public int myEnter = -99;
}
