/*
 * Shows one cup match entry and handles taps on it. loadData stores the match and a guild flag,
 * picks the guild or regular background and sets the name. It then either runs a launch countdown
 * that ticks each second or shows the current round label. When the countdown ends, the cell hides
 * its timer and asks the parent CupMatchAllInfoBorad to rebuild the list. A tap fetches the
 * detailed match data, using the regular or the guild request. It records the match id and opens
 * the board that fits the current round and, for guild matches, the sign-up state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
using UnityEngine.Events;

public class CupMatchAllInfoCell : CCMaskBehaviour
{
    [SerializeField]
    protected Button IconBtn;    
    [SerializeField]
    protected Text countdownTxt;
    [SerializeField]
    protected Text nameTxt;
    [SerializeField]
    protected Image redImg;
    [SerializeField]
    protected Image bgimage;
    [SerializeField]
    protected Button Guildimage;

    /// <summary>
    /// Set by loadData and read on every tap, so a tap needs loadData to have run first with a
    /// non-null match.
    /// </summary>
    CupMatchInfo info_;

    /// <summary>
    /// Selects the guild request and boards in IconOnClick and the guild background in loadData.
    /// </summary>
    bool isGuild_;

    void Awake()
    {
        IconBtn.onClick.AddListener(IconBtnClick);
        Guildimage.onClick.AddListener(IconBtnClick);
        // The marker starts hidden; loadData only shows it when notifyCupMatch is 1 and never
        // hides it again.
        redImg.gameObject.SetActive(false);
    }

    void IconBtnClick()
    {
        StartCoroutine(IconOnClick());
    }

    IEnumerator IconOnClick()
    {
        // An openState of zero or below means the match is not open yet: a 1.5-second message is
        // shown and nothing else happens.
        if (info_.openState <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("杯赛还未开启，请耐心等待"), 1.5f);
            yield break;
        }

        if (!isGuild_)
        {
            var request = new getCupMatchInfo();
            request.matchId = info_.matchId;
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();

            GM.current.playerClub.matchId = info_.matchId;
            // The match id is kept on the player club and in PlayerPrefs under
            // CupMatchAllInfoMatchId, and Save writes it out right away.
            PlayerPrefs.SetString("CupMatchAllInfoMatchId", info_.matchId.ToString());
            PlayerPrefs.Save();

            GM.current.resetLastShowBoard();

            CMM.current.playSoundEffect("Audio/hitButton");
            // The round is read from the player club after the response has been synced. Round 0
            // opens the pre-match board, and any other round opens the group info board.
            if (GM.current.playerClub.cupMatchSetting.curRound == 0)
            {
                GM.current.lastShowBoard = "CupMatchBorad";
                CMM.current.ui.showScale<CupMatchBorad>();
            }
            else
            {
                GM.current.lastShowBoard = "CupMatchGroupInfoBorad";
                CMM.current.ui.showScale<CupMatchGroupInfoBorad>();
            }
            
            yield return new WaitForEndOfFrame();
        }
        else
        {
            var request = new getSocietyCupMatchInfo();
            request.matchId = info_.matchId;
            yield return StartCoroutine(request.sync());
            if (request.hasServerError)
            {
                yield break;
            }
            request.syncToMemory();

            GM.current.playerClub.matchId = info_.matchId;
            PlayerPrefs.SetString("CupMatchAllInfoMatchId", info_.matchId.ToString());
            PlayerPrefs.Save();

            GM.current.resetLastShowBoard();

            CMM.current.playSoundEffect("Audio/hitButton");
            // Refreshes the club's society id and society data before a guild board is chosen. A
            // server error stops only that nested coroutine, so this flow still goes on.
            yield return StartCoroutine(loadGuildData());
            if (GM.current.playerClub.cupMatchSetting.curRound == 0)
            {
                // A signed value of 1 opens the guild match board; any other value opens the
                // sign-up board.
                if (request.signInfo.signed == 1)
                {
                    GM.current.lastShowBoard = "CupMatchGuildBorad";
                    CMM.current.ui.showScale<CupMatchGuildBorad>();
                }
                else
                {
                    GM.current.lastShowBoard = "CupMatchGuildSignUpBoard";
                    CMM.current.ui.showScale<CupMatchGuildSignUpBoard>();
                }
                
            }
            else
            {
                GM.current.lastShowBoard = "CupMatchGuildGroupInfoBorad";
                CMM.current.ui.showScale<CupMatchGuildGroupInfoBorad>();
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Both parameters have defaults; a null info only stores state and changes no visuals.
    /// </summary>
    public void loadData(CupMatchInfo info = null, bool isGuild = false)
    {
        info_ = info;
        isGuild_ = isGuild;        
        if (info != null)
        {
            if (isGuild)
            {
                // Guild entries hide the background image and show the Guildimage button, which
                // also routes taps to IconBtnClick.
                bgimage.gameObject.SetActive(!isGuild);
                Guildimage.gameObject.SetActive(isGuild);
               
            }
            else
            {
                // A regular match builds its logo sprite from the icon name of the CupMatchIcon
                // entity created for its matchTypeId.
                var icon = CCEntityFactory.create<CupMatchIcon>(info.matchTypeId);
                bgimage.sprite = CMM.current.ui.createSprite<CupMathLogo>(icon.icon);
            }

            nameTxt.text = info_.cupMatchName;
            // The seconds left are the launch date minus server time, truncated to int. For
            // example, 90.7 seconds ahead gives 90. A value of zero or less means the match has
            // launched, so the round label is shown instead.
            var countDownTime = info.cupMatchLaunchDate - GM.current.playerClub.serverCurrentTime;
            var des = "杯赛开启倒计时";

            var countDowntime = (int)countDownTime.TotalSeconds;

            if (info.notifyCupMatch == 1)
            {
                redImg.gameObject.SetActive(true);
            }

            if (countDowntime > 0)
            {
                StartCoroutine(CountDownTime(des, countDowntime));
            }
            else
            {
                StartCoroutine(Setload(info));
            }
        }
    }

    IEnumerator CountDownTime(string name, int countDowntime)
    {
        while (countDowntime > 0)
        {
            // The count drops before it is displayed. Starting at 90, the first shown value is 89
            // and the last is 0, after about 90 seconds.
            countDowntime -= 1;
            countdownTxt.text = string.Format("{0}\n<color=red>{1}</color>", name, CCMath.TimeSecondToDDHHMMSS(countDowntime));
            yield return new WaitForSeconds(1f);
        }

        if (countDowntime <= 0)
        {
            countdownTxt.gameObject.SetActive(false);
            // The parent reload clears and recreates every cell, including this one.
            transform.CCFindInParents<CupMatchAllInfoBorad>().OnUpdate();
        }
    }

    IEnumerator Setload(CupMatchInfo info)
    {
        if (info.curRound == 0)
        {
            countdownTxt.text = "预选赛";
        }
        else
        {
            // Rounds are passed zero-based: a startRound of 1 with a curRound of 3 passes 0 and 2.
            countdownTxt.text = CupMatchRound.GetCupMatchRound(info.startRound - 1, info.curRound - 1);
            if (info.curRound == 5)
            {
                // In round 5, the label changes to the finished text only strictly between the
                // champion result date and the close date.
                if (info_.championResultDate < GM.current.playerClub.serverCurrentTime && GM.current.playerClub.serverCurrentTime < info_.cupMatchCloseDate)
                {
                    countdownTxt.text = "已结束";
                }
                
            }
        }
       
        yield break;

    }

    IEnumerator loadGuildData()
    {
        var request = new getClubSocietyIdWrapper();
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            yield break;
        }
        request.syncToMemory();

        // A societyId of -1 means the club has no society, so the society fetch is skipped.
        if (GM.current.playerClub.societyId != -1)
        {
            var request1 = new GetClubSociety();
            yield return StartCoroutine(request1.sync());
            if (request1.hasServerError)
            {
                yield break;
            }
            request1.syncToMemory();

            request1 = null;
        }
        yield break;
    }
}
