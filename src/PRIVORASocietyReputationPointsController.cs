/*
 * Shows the society's reputation points through the money controller base. When needSetValue is
 * on, the value comes from setValue instead of club data. Otherwise it reads the club's society,
 * or 0 when there is none.
 */
using IFix.Core;
using System.Collections;
using UnityEngine;

/// <summary>
/// 战队声望控制器
/// </summary>

public class PRIVORASocietyReputationPointsController : PRIVORAMoneyController {


    [SerializeField]
    protected bool needSetValue;
    private int value_;

    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 8;
    }

    protected override int realValue()
    {
        if (needSetValue)
        {
            return value_;
        }
        if (DFCGM.current.PRIVORAPlayerClub.society != null)
        {
            return DFCGM.current.PRIVORAPlayerClub.society.reputationPoints;
        }
        return 0;
    }

    /// <summary>
    /// A click only shows a fixed tip message beside this control.
    /// </summary>
    protected override IEnumerator onSyncClick()
    {
        CMM.current.ui.showTipMessage("参赛券", transform);
        yield break;
    }

    /// <summary>
    /// The stored value is displayed only when needSetValue is on.
    /// </summary>
    public void setValue(int value)
    {
        value_ = value;
    }
}
