/*
 * Shows the lot buff button on the lineup confirmation screen, with a countdown to the buff's end
 * time, and reloads state when that countdown runs out. Load picks the path: LineUp fetches the
 * buff from the server before Show, while Rank shows whatever is already in GM.current.playerClub.
 * Show sets the button icon and calls DaoJiShi, which seeds hh, mm and ss from end time minus
 * server time. Update then ticks them down, and when they reach zero Refresh either rebuilds the
 * parent LineupBoard or just hides the button, depending on type_.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 确认阵容界面，增加抠物按钮
/// </summary>
public class LineUpLotsBuff : MonoBehaviour
{
    public Text LotTime_;
    public Button LotBtn_;

    /// <summary>
    /// Found in the parents on Awake; RefreshLineUp closes this board and opens a fresh one in its
    /// place, so it must exist before any refresh.
    /// </summary>
    private LineupBoard lineupBoard_;

    /// <summary>
    /// Set by DaoJiShi only when time remains; Update ticks hh, mm and ss only while this is true.
    /// </summary>
    private bool timeStart = false;
    private int hh;
    private int mm;
    private int ss;
    /// <summary>
    /// Accumulates unscaled seconds, so the countdown keeps running while Time.timeScale is zero.
    /// </summary>
    private float elapsedAskTime_;

    /// <summary>
    /// Remembered from Load so Refresh knows whether to reload the board or only hide the button.
    /// </summary>
    private OpenLineUpType type_;

    void Awake()
    {
        LotBtn_.onClick.AddListener(LotClick);
        lineupBoard_ = transform.CCFindInParents<LineupBoard>();
    }

    public void Load(OpenLineUpType type=OpenLineUpType.LineUp)
    {
        type_ = type;
        switch (type)
        {
            case OpenLineUpType.LineUp:
                StartCoroutine(LoadData());
                break;
            case OpenLineUpType.Rank:
                Show();
                break;
        }
    }

    IEnumerator LoadData()
    {
        GetLotsBuffWrapper getLotsBuff = new GetLotsBuffWrapper();
        yield return StartCoroutine(getLotsBuff.sync());
        // On a server error nothing is written to memory and Show is skipped, so the button keeps
        // its earlier state.
        if (getLotsBuff.hasServerError)
        {
            yield break;
        }
        getLotsBuff.syncToMemory();
        Show();
        yield return new WaitForEndOfFrame();
    }
    //显示，倒计时
    void Show()
    {
        // The button is visible only when a buff exists with a positive itemId; the same test
        // guards the icon and the countdown below.
        LotBtn_.gameObject.SetActive(GM.current.playerClub.gameLotBuffInfo != null && GM.current.playerClub.gameLotBuffInfo.itemId > 0);
        if (GM.current.playerClub.gameLotBuffInfo != null && GM.current.playerClub.gameLotBuffInfo.itemId > 0)
        {
            ConsumeItem consume = CCEntityFactory.create<ConsumeItem>(GM.current.playerClub.gameLotBuffInfo.itemId);
            LotBtn_.image.sprite = CMM.current.ui.createSprite(consume.type, consume.resId);

            DaoJiShi();
        }
    }

    //设置倒计时
    void DaoJiShi()
    {
        // Example: endTime 10:00:00 and server time 08:30:15 give 01:29:45, shown as (01:29:45).
        // If the end time is not later than server time, the text is cleared and Refresh runs at
        // once.
        DateTime vStart = GM.current.playerClub.gameLotBuffInfo.endTime;
        DateTime vEnd = GM.current.playerClub.serverCurrentTime;
        if (vStart > vEnd)
        {
            TimeSpan ts = vStart - vEnd;
            hh = ts.Hours;
            mm = ts.Minutes;
            ss = ts.Seconds;

            timeStart = true;
            LotTime_.gameObject.SetActive(true);

            LotTime_.text = "(" + hh.ToString().PadLeft(2, '0') + ":"
                                     + mm.ToString().PadLeft(2, '0') + ":"
                                     + ss.ToString().PadLeft(2, '0') + ")";
        }
        else
        {
            LotTime_.text = "";
            //状态变化了，需要刷新
            Refresh();
        }
    }

    void Update()
    {
        if (timeStart)
        {
            //等待活动结束
            elapsedAskTime_ += Time.unscaledDeltaTime;
            if (elapsedAskTime_ > 1.0f)
            {
                elapsedAskTime_ = 0;
                // Units borrow downward: 00:01:00 becomes 00:00:59 and 01:00:00 becomes 00:59:59;
                // at 00:00:00 the countdown stops and Refresh runs.
                if (ss > 0)
                {
                    --ss;
                }
                else
                {
                    if (mm > 0)
                    {
                        --mm;
                        ss = 59;
                    }
                    else
                    {
                        if (hh > 0)
                        {
                            --hh;
                            mm = 59;
                            ss = 59;
                        }
                        else
                        {
                            timeStart = false;
                            LotTime_.text = "";
                            LotTime_.gameObject.SetActive(true);
                            //状态变化了，需要刷新
                            Refresh();
                        }
                    }
                }
                // Skipped when the countdown has just ended, so the cleared text is not
                // overwritten with (00:00:00).
                if (timeStart)
                {
                    LotTime_.text = "(" + hh.ToString().PadLeft(2, '0') + ":"
                                                + mm.ToString().PadLeft(2, '0') + ":"
                                                + ss.ToString().PadLeft(2, '0') + ")";
                }
            }
        }
    }

    public void LotClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (GM.current.playerClub.gameLotBuffInfo != null && GM.current.playerClub.gameLotBuffInfo.itemId > 0)
        {
            // Passes the buff info to a CommonTip popup; without a buff the click only plays the
            // sound.
            CMM.current.ui.show<CommonTip>().LoadData(GM.current.playerClub.gameLotBuffInfo);
        }
    }

    void Refresh()
    {
        switch (type_)
        {
            case OpenLineUpType.LineUp:
                StartCoroutine(RefreshLineUp());
                break;
            case OpenLineUpType.Rank:
                LotBtn_.gameObject.SetActive(false);
                break;
        }
        
    }

    IEnumerator RefreshLineUp()
    {
        // The buff is reloaded first so the reopened LineupBoard is built from the refreshed club
        // data.
        yield return StartCoroutine(LoadData());
        GM.current.playerClub.isGuest = false;
        UIExtend.CCClose(lineupBoard_.transform, true);
        CMM.current.ui.show<LineupBoard>().loadData(GM.current.playerClub.lineup, GM.current.playerClub.lineupGuest, GM.current.playerClub.cards);
    }
}
