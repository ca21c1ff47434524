/*
 * Shows a countdown on the society match button for match item 8. On click it fetches the player's
 * society id, then opens the league tab of the guild info board or tells a player without a
 * society to join one first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnSocietyMatch : PRIVORAButtonClickBehaviour, IDFCHotsPot
{
    [SerializeField]
    protected Text time_;
    protected Coroutine timeCoroutine_;

    void OnEnable()
    {
        StartCoroutine(IELoad());
    }

    public void ShowHotspot()
    {
        StartCoroutine(IELoad());
    }

    IEnumerator IELoad() {
        var matchItemInfo = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(8);
        if (matchItemInfo == null)
            yield break;

        var desc = string.Empty;

        // Stopping the previous countdown keeps repeated OnEnable and ShowHotspot calls from
        // running two timers on the same text.
        if (timeCoroutine_ != null)
            StopCoroutine(timeCoroutine_);
        timeCoroutine_ = StartCoroutine(TimeCountDown(desc, matchItemInfo));

        yield break;
    }

    IEnumerator TimeCountDown(string desc, PRIVORAMatchItemInfo matchItemInfo)
    {
        // Remaining seconds are computed once and then reduced by one after each
        // WaitForSeconds(1). For example, 12.5 shows 12.5, 11.5 and so on, plays the tick sound
        // from 9.5 down to 0.5, and hides the timer once it reaches -0.5.
        var lastSeconds = (matchItemInfo.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
        time_.transform.parent.gameObject.SetActive(lastSeconds > 0);
        while (lastSeconds > 0)
        {
            if (lastSeconds <= 10)
                CMM.current.playSoundEffect("Audio/Qualify/timer");
            time_.text = desc + PRIVORAMath.TimeSecondToDDHHMMSS((float)lastSeconds);
            yield return new WaitForSeconds(1);
            lastSeconds -= 1;
        }

        time_.transform.parent.gameObject.SetActive(false);
    }

    override protected IEnumerator SyncClick()
    {
        var wrapper = new PRIVORAGetClubSocietyIdWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();
        if (DFCGM.current.PRIVORAPlayerClub.societyId == -99)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对"), 1.5f);
            yield break;
        } else if(DFCGM.current.PRIVORAPlayerClub.societyId == -1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要先加入公会"), 1.5f);
        } else
        {
            var go = CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/");
            go.Show(PRIVORAGuildGoto.GuildLeague);
        }

        yield return new WaitForEndOfFrame();
    }

}
