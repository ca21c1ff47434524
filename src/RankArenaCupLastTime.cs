/*
 * Ranking row for the previous arena cup. After the base loadData fills the shared fields, para1
 * to para3 go to the win, loss and draw count texts, and para4 and para5 go to the two goal texts.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankArenaCupLastTime : RankItem
{
    [SerializeField]
    protected Text winGoalText_;
    [SerializeField]
    protected Text loseGoalText_;
    [SerializeField]
    protected Text winTimesText_;
    [SerializeField]
    protected Text loseTimesText_;
    [SerializeField]
    protected Text drawTimesText_;

    public override void loadData(RankData rankData)
    {
        // A registered patch replaces this whole body, including the base call.
        if (IFix.WrappersManagerImpl.IsPatched(33991))
        {
            IFix.WrappersManagerImpl.GetPatch(33991).__Gen_Wrap_7(this, rankData); return;
        }

        base.loadData(rankData);
        winGoalText_.text = rankData.para4.ToString();
        loseGoalText_.text = rankData.para5.ToString();
        winTimesText_.text = rankData.para1.ToString();
        loseTimesText_.text = rankData.para2.ToString();
        drawTimesText_.text = rankData.para3.ToString();
    }
}
