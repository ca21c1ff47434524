/*
 * Closes a guide board: Click replays the stored background track on loop and clears the
 * NewClubCloths red point before the base close, while flr skips both.
 */
using UnityEngine;
using DG.Tweening;

public class PRIVORAGuideBoard805Close : PRIVORABoardCloseController
{
    protected override void Click()
    {
        CMM.current.playBackgroudMusic(oldbgMusic_);
        CMM.current.backgroudMusic.loop = true;
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.NewClubCloths);
        base.Click();
    }

    private string oldbgMusic_ = "Audio/hitButton";

    public void loadData(string oldbgMusic)
    {
        this.oldbgMusic_ = oldbgMusic;
    }
    public void flr()
    {
        base.Click();
    }
}
