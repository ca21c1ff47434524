/*
 * A board close controller that only runs the base close behaviour.
 */
using UnityEngine;

public class GuideBoard801Close : CCBoardCloseController
{
    protected override void Click()
    {
        base.Click();
    }
}
