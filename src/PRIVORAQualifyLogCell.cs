/*
 * Displays one ranked-match log entry as a row of date, rank and score, and on click opens the
 * result log board for that entry's log id. loadData must run before the button is pressed,
 * because the click handler reads the entry it stored.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class PRIVORAQualifyLogCell : MonoBehaviour
{
    //时间
    [SerializeField]
    protected Text timeTxt;
    //排名
    [SerializeField]
    protected Text rankTxt;
    //分数
    [SerializeField]
    protected Text score;
    [SerializeField]
    protected Button itemBtn;

    //信息类
    private PRIVORARanklogInfo privoRaRanklogInfo_;
    void Start()
    {
        // Bound once, when Unity starts this component, so the click handler is attached a single
        // time per instance.
        itemBtn.onClick.AddListener(itemClick);
    }

    /// <summary>
    /// 数据加载
    /// </summary>
    /// <param name="privoRaRanklogInfo">数据</param>
    public void loadData(PRIVORARanklogInfo privoRaRanklogInfo)
    {
        privoRaRanklogInfo_ = privoRaRanklogInfo;
        // ToShortDateString follows the current culture, so the date layout depends on the device
        // locale.
        timeTxt.text = privoRaRanklogInfo.time.ToShortDateString();
        rankTxt.text = privoRaRanklogInfo.rank.ToString();
        score.text = privoRaRanklogInfo.score.ToString();
    }

    /// <summary>
    /// 按钮点击方法
    /// </summary>
    private void itemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadLogData(privoRaRanklogInfo_.logId);
    }

}
