/*
 * Drives the battle panel of a running guild league. Show sets up the challenge button and a
 * countdown to the fight's end from two server wrappers, and Update ticks that countdown once per
 * second. Clicking the button opens GuildLeagueConfirmBoard unless all battles are used. When the
 * countdown reaches zero, or the end time has already passed when Show runs, refresh asks the
 * parent GuildLeagueBoard to reload the status and choose panels again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GuildLeagueFighting : MonoBehaviour
{
    [SerializeField]
    protected Text LeagueTime_;
    [SerializeField]
    protected Button BtnBattle_;
    [SerializeField]
    protected Text BattleNum_;
    [SerializeField]
    protected Text BattleText_;

    /// <summary>
    /// These defaults apply until Show copies in the server values.
    /// </summary>
    int totalBattleNum = 3;
    int totalSelectNumber = 7;
    int battleNum;

    bool timeStart;
    /// <summary>
    /// The remaining time, split into hours, minutes and seconds. Update decrements it while
    /// timeStart is set.
    /// </summary>
    int hh;
    int mm;
    int ss;
    float elapsedTime_;

    private bool isExe;

    private void Start()
    {
        BtnBattle_.onClick.AddListener(BattleClick);
    }

    //挑战
    void BattleClick()
    {
        if (isExe)
            return;
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        // Once battleNum reaches totalBattleNum (for example 3 of 3), only a message is shown. The
        // button stays interactable so that this message can appear.
        if (battleNum >= totalBattleNum)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("您的挑战次数已用完!"), ""), 1.5f);
            isExe = false;
            return;
        }
        GuildLeagueConfirmBoard board = CMM.current.ui.show<GuildLeagueConfirmBoard>();
        // battleNum is not advanced here; it changes only when Show runs again.
        board.LoadData(totalSelectNumber, battleNum);
        isExe = false;
    }

    private void refresh()
    {
        GuildLeagueBoard root = transform.CCFindInParents<GuildLeagueBoard>();
        if (root != null)
        {
            root.Load();
        }
    }

    public void Show(GetSocietyMatchStatusWrapper wrapper1,GetSocietyMatchReadyInfoWrapper wrapper2)
    {
        battleNum = wrapper2.battleNum;
        totalBattleNum = wrapper2.totalBattleNum;
        totalSelectNumber = wrapper1.totalSelectNumber;

        // teamNum is the id of the first team with myEnter 1. If there is none it stays 0, which
        // leads to the disabled branch.
        int teamNum = 0;
        if (wrapper1.teams != null && wrapper1.teams.Length > 0)
        {
            for(int i=0,imax= wrapper1.teams.Length; i<imax; ++i)
            {
                if(wrapper1.teams[i].myEnter==1)
                {
                    teamNum = wrapper1.teams[i].teamId;
                    break;
                }
            }
        }
        // The button is live only when the player's shown team is the entered team. When no
        // battles remain it is grayed but still clickable.
        if (teamNum > 0 && GM.current.playerClub.showTeamId == teamNum)
        {
            if (battleNum < totalBattleNum)
            {
                BtnBattle_.GetComponent<Image>().material = null;
            }
            else
            {
                Material mt = new Material(Shader.Find("Sprites/Gray"));
                BtnBattle_.GetComponent<Image>().material = mt;
            }
            BtnBattle_.interactable = true;
            BattleText_.text = "挑战";
            BattleText_.fontSize = 32;
            BattleText_.rectTransform.anchoredPosition = new Vector2(BattleText_.transform.localPosition.x, 7.6f);
            // Shows the remaining battles: for example, a total of 3 with 1 used gives (2).
            BattleNum_.text = string.Format("({0})", totalBattleNum - wrapper2.battleNum);
        }
        else
        {
            BtnBattle_.interactable = false;
            Material mt = new Material(Shader.Find("Sprites/Gray"));
            BtnBattle_.GetComponent<Image>().material = mt;
            BattleText_.fontSize = 24;
            BattleText_.rectTransform.anchoredPosition = new Vector2(BattleText_.transform.localPosition.x, 0);
            BattleText_.text = "比赛中";
            BattleNum_.text = "";
        }

        DateTime endtime = wrapper2.fightEndTime;
        DateTime serverTime = wrapper1.serverTime;
        if (endtime > serverTime)
        {
            // The countdown is seeded from the server time rather than the device clock. For
            // example, 1h 5m 30s left gives 01:05:30.
            TimeSpan ts = endtime - serverTime;
            hh = ts.Hours;
            mm = ts.Minutes;
            ss = ts.Seconds;
            //倒计时开始
            timeStart = true;
            LeagueTime_.gameObject.SetActive(true);
            LeagueTime_.text = "距离比赛结束：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
        }
        else
        {
            LeagueTime_.text = "";
            LeagueTime_.gameObject.SetActive(false);
            refresh();
        }
    }

    private void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            // Each tick resets the accumulator to zero and removes one second, borrowing from
            // minutes and then hours, so 01:00:00 becomes 00:59:59.
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            timeStart = false;
                            LeagueTime_.text = "";
                            LeagueTime_.gameObject.SetActive(false);
                            refresh();
                        }
                        else
                        {
                            --hh;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        --mm;
                        ss = 59;
                    }
                }
                else
                {
                    --ss;
                }
                // Skipped after the countdown ends, so the hidden label stays empty.
                if (timeStart)
                    LeagueTime_.text = "距离比赛结束：" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0');
            }
        }
    }
}
