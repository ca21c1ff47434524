/*
 * When the board closes, it replays the background music given to loadData and sets it to loop.
 * loadData has to run first, or oldbgMusic_ is still null at close.
 */
using UnityEngine;

public class GuideBoard805Close : CCBoardCloseController
{
    private string oldbgMusic_;
    protected override void Click()
    {
        CMM.current.playBackgroudMusic(oldbgMusic_);
        CMM.current.backgroudMusic.loop = true;
        base.Click();
    }

    public void loadData(string oldbgMusic)
    {
        oldbgMusic_ = oldbgMusic;
    }
}
