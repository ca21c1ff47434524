/*
 * Fills one side's panel in a cup match log row: club name, win/draw/loss label, home/away tag,
 * server name and a border avatar. CupMatchLogItem calls Show once per side with the
 * home-minus-away goal difference, and index decides whether that difference is read as given or
 * negated.
 */
using UnityEngine;
using UnityEngine.UI;
public class CupMatchLogPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// 球队名
    /// </summary>
    [SerializeField]
    protected Text ClubName_;
    /// <summary>
    /// 比赛结果
    /// </summary>
    [SerializeField]
    protected Text resultText_;
    /// <summary>
    /// 服务器名
    /// </summary>
    [SerializeField]
    protected Text ServerName_;
    /// <summary>
    /// 球队战斗力
    /// </summary>
    [SerializeField]
    protected Text CombatText_;
    /// <summary>
    /// 主客场
    /// </summary>
    [SerializeField]
    protected Text MatchStateText_;
    /// <summary>
    /// 头像挂接点
    /// </summary>
    [SerializeField]
    protected Transform ClubBorderTrans_;

    /// <summary>
    /// 头像边框
    /// </summary>
    [SerializeField]
    protected GameObject ClubBorder_;

    /// <summary>
    /// 设置信息
    /// cupMatchLogInfo球队信息, goals进球数, isHome是否主场, index第几个
    /// </summary>
    public void Show(CupMatchLogInfo cupMatchLogInfo, int goals, bool isHome, int index, bool isrank)
    {
        ClubName_.text = cupMatchLogInfo.name;
        // For pending matches the label is hidden, but its text and colour are still set below.
        if (isrank)
        {
            resultText_.gameObject.SetActive(false);
        }
        // Index 0 reads goals as home minus away. For example, 2:1 gives 1, which shows 胜 in
        // white; only a draw gets translucent black.
        if (index == 0)
        {
            resultText_.color = goals == 0 ? new Color(0.0f, 0.0f, 0.0f, 0.8f) : new Color(1, 1, 1, 1);
            resultText_.text = goals < 0 ? "负" : goals > 0 ? "胜" : "平";
        }
        else
        {
            resultText_.color = new Color(0.0f, 0.0f, 0.0f, 0.8f);
            // The away side negates the difference, so 2:1 gives -1 and shows 负. Its colour is
            // translucent black in every case.
            resultText_.text = -goals < 0 ? "负" : -goals > 0 ? "胜" : "平";
        }
        //加载成员头像

        if (cupMatchLogInfo.borderId < 25)
        {
            cupMatchLogInfo.borderId = 25;
        }
        // The path is "Prefabs/Border/" plus whatever GetBorderId returns for this border, club
        // and area.
        var borderPath = "Prefabs/Border/" + GM.current.playerClub.GetBorderId(cupMatchLogInfo.borderId, cupMatchLogInfo.clubId, cupMatchLogInfo.clubAreaId);
        var ClubBorder = ZalsaRexManager.loadAsset<GameObject>(borderPath);
        // Each call creates a new instance, parents it with its local transform kept, and
        // overwrites ClubBorder_ to point at it.
        ClubBorder_ = Instantiate(ClubBorder);
        ClubBorder_.transform.SetParent(ClubBorderTrans_.transform, false);

        var memberLeaderAvter = ClubBorder_.GetComponent<BorderAvter>();
        memberLeaderAvter.load(cupMatchLogInfo.badgeId, MatchType.None, false, true, true);
        memberLeaderAvter.loadWorldRank(cupMatchLogInfo.clubId, cupMatchLogInfo.clubAreaId);

        MatchStateText_.text = isHome ? "主" : "客";
        // The area name is wrapped in square brackets.
        ServerName_.text = "[" + cupMatchLogInfo.AreaName + "]";
    }
}
