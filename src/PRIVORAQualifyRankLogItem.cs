/*
 * Fills one ranked-match log row with rank, experience, score, money and the match date and time.
 * It then spawns a display item under contentTrans_ for each item in the entry's item group, one
 * per frame. Clicking the row plays a sound and opens the result log board for the entry's log id,
 * the same as the simpler log cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class PRIVORAQualifyRankLogItem : MonoBehaviour
{
    //排名
    [SerializeField]
    protected Text rankTxt;
    //经验
    [SerializeField]
    protected Text expTxt;
    //分数
    [SerializeField]
    protected Text scoreTxt;
    //金币
    [SerializeField]
    protected Text moneyTxt;
    //当前日期
    [SerializeField]
    protected Text dayTxt;
    //当前时间
    [SerializeField]
    protected Text timeTxt;
    [SerializeField]
    private RectTransform contentTrans_;
    [SerializeField]
    protected Button itemBtn;


    //排位信息类
    private PRIVORARanklogInfo privoRaRanklogInfo_;

    void Start()
    {
        itemBtn.onClick.AddListener(itemClick);
    }

    public void loadData( PRIVORARanklogInfo privoRaRanklogInfo)
    {
        privoRaRanklogInfo_ = privoRaRanklogInfo;
        rankTxt.text = privoRaRanklogInfo.rank.ToString();
        expTxt.text = privoRaRanklogInfo.getExp.ToString();
        scoreTxt.text = privoRaRanklogInfo.score.ToString();
        moneyTxt.text = privoRaRanklogInfo.getMomey.ToString();
        dayTxt.text = privoRaRanklogInfo.time.ToShortDateString();
        // The d2 format pads to two digits, so 9:05 shows as "09:05"; the date itself goes to
        // dayTxt.
        timeTxt.text = string.Format("{0:d2}:{1:d2}", privoRaRanklogInfo.time.Hour, privoRaRanklogInfo.time.Minute);
        StartCoroutine(loadItems(privoRaRanklogInfo.itemGroup));
    }

    private IEnumerator loadItems(PRIVORAItemGroup itemGroup)
    {
        // A null or empty item list spawns nothing and the coroutine simply ends.
        if (itemGroup.groupItems != null && itemGroup.groupItems.Length > 0)
        {
            for (int i = 0; i < itemGroup.groupItems.Length; i++)
            {
                CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", contentTrans_).loadData(itemGroup.groupItems[i], true, false);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void itemClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Relies on loadData having run first, since the log id comes from the stored entry.
        CMM.current.ui.show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadLogData(privoRaRanklogInfo_.logId);
    }
}
