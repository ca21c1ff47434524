/*
 * Holds a player's ladder results as response fields, and gets the tier name by finding the score
 * table row whose range contains the current score.
 */
using UnityEngine;
using System.Linq;

//获取游戏天梯信息
public class GameQualifyInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int qualifySocre;

    [PRIVORAAsyncResponse]
    public int qualifyMaxSeason;

    [PRIVORAAsyncResponse]
    public int qualifyWin;

    [PRIVORAAsyncResponse]
    public int qualifyDraw;

    [PRIVORAAsyncResponse]
    public int qualifyLose;

    [PRIVORAAsyncResponse]
    public int qualifyFiveWins;

    [PRIVORAAsyncResponse]
    public int qualifyAllWins;

    [PRIVORAAsyncResponse]
    public int qualifyStarNum; 

    public string qualifyName
    {
        get
        {
			// Takes the first row with integralDown <= score < integralUp: a score of 1200 matches
			// a 1000 to 1500 row but not one whose integralUp is 1200. It gives null when no row
			// matches.
			return PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a=>a.integralDown<= qualifySocre && a.integralUp>qualifySocre)?.qualifyingName;
        }
    }
}
