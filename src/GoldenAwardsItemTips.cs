/*
 * Shows a team's name and memo in a tip panel. loadData must run before cancel is pressed, because
 * the close handler uses the stored board. Closing turns the board's background effects back on
 * with its current FXCount, then closes this panel.
 */
using IFix;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 联赛金光闪闪之夜提示
/// </summary>
public class GoldenAwardsItemTips : MonoBehaviour
{
    [SerializeField]
    protected Button cancelButton_;
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected Text memoText_;
    private GoldenAwardsBoard goldenAwardsBoard_;

    // Use this for initialization
    void Start()
    {
        cancelButton_.onClick.AddListener(cancelButton_click);
    }

    /// <summary>
    /// 责任球队装载数据
    /// </summary>
    /// <param name="goldenAwardsTeam">Golden awards team.</param>
    public void loadData(GoldenAwardsTeam goldenAwardsTeam, GoldenAwardsBoard goldenAwardsBoard_)
    {
        this.goldenAwardsBoard_ = goldenAwardsBoard_;
        titleText_.text = goldenAwardsTeam.name;
        memoText_.text = goldenAwardsTeam.memo;
    }

    void cancelButton_click()
    {
        goldenAwardsBoard_.OnOrOffBackFx(true,true,goldenAwardsBoard_.FXCount);
        UIExtend.CCClose(this.transform);
    }
}
