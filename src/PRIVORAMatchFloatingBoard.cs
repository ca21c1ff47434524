/*
 * Floating marker shown while a match is being found. On Start it hooks up the button and loads
 * the club's current wait type, shows that type's name, and counts down to the room-join deadline
 * using the club's server time. Clicking opens the match start notice under the persistent UI
 * layer and closes this marker. When the countdown finishes, the marker also closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 匹配中的浮标
/// </summary>
public class PRIVORAMatchFloatingBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected Button btnClick_;
    [SerializeField] protected Text matchName_;
    [SerializeField] protected Text countDown_;


    void Start()
    {
        btnClick_.onClick.AddListener(OnClick);
        LoadData(DFCGM.current.PRIVORAPlayerClub.waitMatchType);
    }

    protected void OnClick()
    {
        CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
        UIDFCExtend.PRIVORAClose(transform, true);
    }


    public void LoadData(PRIVORAGameMatchType matchType)
    {
        string matchName = string.Empty;
        switch (matchType)
        {
            case PRIVORAGameMatchType.Society:
                matchName = "公会战"; break;
            case PRIVORAGameMatchType.Cup:
                matchName = "杯赛"; break;
            case PRIVORAGameMatchType.Friendly:
                matchName = "友谊赛"; break;
            case PRIVORAGameMatchType.CupDoubleRow:
                matchName = "组队杯赛"; break;
        }
        matchName_.text = matchName;

        // The remaining seconds are truncated toward zero, so 90.7 s gives 90. A deadline that has
        // already passed gives a negative count.
        int countDown = (int)(DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
        CountDown(countDown_, string.Empty, countDown, (obj) =>
        {
            TimeOver();
        });
    }

    public override System.Collections.IEnumerator CountDownTime(Text countdownTxt, string name, int countDowntime, System.Action<object> taction = null)
    {
        // Counts down to 0 inclusive, one step per second. A negative start skips straight to the
        // callback.
        while (countDowntime >= 0)
        {
            int t = Mathf.FloorToInt(countDowntime);
            int m = t / 60;
            int s = t % 60;
            //字符串格式化
            string str = $"{ m /10}  { m %10}    { s /10}  { s %10}";
            countdownTxt.text = $"<color=red>{str}</color>";
            countDowntime--;
            yield return new WaitForSeconds(1f);
        }
        if (taction != null)
        {
            taction(true);
        }

    }

    void TimeOver()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }

}
