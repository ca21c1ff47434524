/*
 * Drives one row of a countdown board. loadData fills the row from a PRIVORAMatchItemInfo and
 * keeps it in info_. It then starts a countdown whose callback asks the parent
 * PRIVORACountDownAllBorad to refresh. A click routes by match type to another board, and most
 * routes end in Close, which closes the whole parent board rather than only this row. The guild
 * route runs as a coroutine that first syncs the club's society id from the server. loadData must
 * run before any click, since every navigation method reads info_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using IFix.Core;


public class PRIVORACountDownAllBoradCell : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Text nameTxt;

    [SerializeField]
    protected Text countDownTxt;

    [SerializeField]
    protected Button GotoBtn;

    [SerializeField]
    protected Image infoImage;

    [SerializeField]
    protected Image[] state;

    /// <summary>
    /// Set by loadData and read by every navigation method; it stays null until loadData has run.
    /// </summary>
    PRIVORAMatchItemInfo info_;
    /// <summary>
    /// Registers Click once per instance, so calling loadData again for a reused row adds no extra
    /// listeners.
    /// </summary>
    void Awake()
    {
		// When IFix reports a patch for this method id, the patched code runs in place of the
		// body, which is then skipped; every method here opens with the same check under its own
		// id.
		if (IFix.WrappersManagerImpl.IsPatched(8569))
		{
		    IFix.WrappersManagerImpl.GetPatch(8569).__Gen_Wrap_2(this);
		    return;
		}

         GotoBtn.onClick.AddListener( Click );
    }

    public void loadData(PRIVORAMatchItemInfo info)
    {
		if (IFix.WrappersManagerImpl.IsPatched(8563))
		{
		    IFix.WrappersManagerImpl.GetPatch(8563).__Gen_Wrap_7(this,info);
		    return;
		}

        this.info_ = info;
        nameTxt.text = info.timerName;
        // A type above zero picks a sprite from the PRIVORAMatchHotsInfo table by that number, and
        // zero or below hides the image.
        infoImage.gameObject.SetActive(info.type > 0);
        if(info.type >0)
        {
            infoImage.sprite = CMM.current.ui.createSprite<PRIVORAMatchHotsInfo>(info.type);
        }
        // State 0 turns on state[0], states 1 and 2 both turn on state[1], and any other value
        // leaves the state images as they are.
        if(info.state == 0)
        {
            state[0].gameObject.SetActive(true);
        }else if(info.state == 1)
        {
            state[1].gameObject.SetActive(true);
        }else if(info.state == 2)
        {
            state[1].gameObject.SetActive(true);
        }

        // For qualifying rows the button is white only in state 1 and grey otherwise; other match
        // types keep their current color.
        if(info.matchType == (int)PRIVORAMacthType.Qualify)
        {
            GotoBtn.image.color = info.state == 1 ? Color.white : Color.grey;
        }
        // Whole seconds left until info.timer, measured against the club's server clock; for
        // example, a timer 90.7 s ahead gives 90 after the int cast.
        var leftTiem = (int)(info.timer - DFCGM.current.PRIVORAPlayerClub.serverCurrentTime).TotalSeconds;
        // A row whose time has already passed calls PRIVORAClose on its own transform instead of
        // starting a countdown.
        if (leftTiem > 0)
        {
           
            // When the countdown finishes, the callback looks up the parent
            // PRIVORACountDownAllBorad and calls OnUpdate on it.
            CountDown(countDownTxt, "", leftTiem, (param) => {
               
               transform.PRIVORAFindInParents<PRIVORACountDownAllBorad>().OnUpdate();

            });
        }else
        {
            transform.PRIVORAClose(true);
        }
    }

    void Click()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8570))
		{
		    IFix.WrappersManagerImpl.GetPatch(8570).__Gen_Wrap_2(this);
		    return;
		}


      // While the club waits in the qualifying queue, every route is blocked and a message shows
      // for 1.5 s.
      if(DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            return;
        }
      switch ((PRIVORAMacthType)info_.matchType)
      {
            case PRIVORAMacthType.Qualify:
                // A qualifying row in state 0 is refused as not started, except for the SocietyWar
                // and SnatchPoints types, which go on to GotoQualifying even before their start.
                if(info_.state == 0 && info_.type != (int)PRIVORAMacthHotsType.SocietyWar && info_.type != (int)PRIVORAMacthHotsType.SnatchPoints)
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(info_.matchName + "尚未开始！"), 1.5f);
                }
                else
                {

                    GotoQualifying();
                }
                 break;
            case PRIVORAMacthType.Society:
                  GotoGuildMatch(PRIVORAGuildGoto.GuildLeague);
                  break;
            case PRIVORAMacthType.Cup:
                GotoAllCup();
                break;
            case PRIVORAMacthType.Friendly:
                CMM.current.ui.show<PRIVORAQualifyFriendlyBoard>("Prefabs/UI/FriendlyMatch/");
                Close();
                break;
            case PRIVORAMacthType.Tower:
                CMM.current.ui.show<PRIVORAClimbTowerBoard>("Prefabs/UI/Hotspot/Tower/").LoadData(info_);
                Close();
                break;
            case PRIVORAMacthType.OneOnOne:
                GotoQualifying();
                break;
            case PRIVORAMacthType.other:
                GoToHotPot();
                break;
            default:
                // A matchType outside the listed enum values throws.
                throw new ArgumentOutOfRangeException();
      }
    }

    void GoToHotPot()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8618))
		{
		    IFix.WrappersManagerImpl.GetPatch(8618).__Gen_Wrap_2(this);
		    return;
		}

        // Only the Exchange hotspot opens a board; any other type just closes the parent.
        var type = info_.type;
        if(type == (int)PRIVORAMacthHotsType.Exchange)
        {
            CMM.current.ui.show<PRIVORATurntableSuperDrawCradBoard>("Prefabs/UI/Hotspot/");
        }
        Close();
    }
    void GotoQualifying()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8571))
		{
		    IFix.WrappersManagerImpl.GetPatch(8571).__Gen_Wrap_2(this);
		    return;
		}

        // matchName is used only in the confirmation text below, and the three type checks are
        // exclusive, so at most one of them replaces the default.
        string matchName = "排位赛";

        if (info_.type == (int)PRIVORAMacthHotsType.SocietyWar)
        {
            matchName = "公会大战";
        }

        if (info_.type == (int)PRIVORAMacthHotsType.SnatchPoints)
        {
            matchName = "抢分大战";
        }

        if (info_.type == (int)PRIVORAMacthHotsType.OneOnOne)
        {
            matchName = "1v1单挑赛";
        }
        // If no society match entry exists, navigation goes on with no prompt.
        var info = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo((int)PRIVORAMacthHotsType.Society);
        if(info != null)
        {
            // Integer division gives whole minutes; for example, 1,000 s left gives 16.
            int leftMinutes = (int)(info.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds / 60;
        
            var dataM = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
            // The prompt appears only when the guild match is 1 to showSocietyMatchTipTime-1
            // minutes away and enterGame is 1, and GotoNextBoard then runs only from OnConfirm.
            if (dataM!= null && leftMinutes > 0 && leftMinutes < dataM.showSocietyMatchTipTime && info.enterGame == 1)
            {
                  
                string str = string.Format("目前距离公会战开始只剩下{0}分钟，您是否仍要参加{1}？", leftMinutes, matchName);
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(l.localize(str), 50))
                           .OnConfirm = () => {

                                       GotoNextBoard();

                            }; 
            }
            else
            {
                GotoNextBoard();
            }
        }else
        {
            GotoNextBoard();
        }
    }

    void GotoNextBoard()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8573))
		{
		    IFix.WrappersManagerImpl.GetPatch(8573).__Gen_Wrap_2(this);
		    return;
		}

        // SocietyWar and SnatchPoints boards also receive info_, OneOnOne opens its own board, and
        // every other type falls through to the plain qualifying lineup board.
        if (info_.type == (int)PRIVORAMacthHotsType.SocietyWar)
        {
            CMM.current.ui.show<PRIVORASocietyWarBoard>("Prefabs/UI/Hotspot/SocietyWar/").LoadData(info_);
            Close();
            return;
        }
        if (info_.type == (int)PRIVORAMacthHotsType.SnatchPoints)
        {
            CMM.current.ui.show<PRIVORASnatchPointsBoard>("Prefabs/UI/Hotspot/SnatchPoint/").LoadData(info_);
            Close();
            return;
        }
        if (info_.type == (int)PRIVORAMacthHotsType.OneOnOne)
        {
            CMM.current.ui.show<PRIVORAOneOnOneMatchBoard>("Prefabs/UI/Hotspot/OneOnOne/");
            Close();
            return;
        }
       

        CMM.current.ui.show <PRIVORAQualifyBoard>("Prefabs/UI/Lineup/");
        Close();
    }
    void GotoGuildMatch(PRIVORAGuildGoto guildGoto = PRIVORAGuildGoto.GuildInfo)
    {
		if (IFix.WrappersManagerImpl.IsPatched(8609))
		{
		    IFix.WrappersManagerImpl.GetPatch(8609).__Gen_Wrap_274(this,guildGoto);
		    return;
		}

        // Stops a guild routine still in progress, so repeated clicks never run two at once.
        if (gotoGuildIEnumerator != null)
        {
            StopCoroutine(gotoGuildIEnumerator);
        }

        gotoGuildIEnumerator = IEGotoGuild(guildGoto);
        StartCoroutine(gotoGuildIEnumerator);
    }


    /// <summary>
    /// Holds the running guild routine so GotoGuildMatch can stop it.
    /// </summary>
    IEnumerator gotoGuildIEnumerator;

    /// <summary>
    /// Returns the routine object without starting it; GotoGuildMatch is what starts it.
    /// </summary>
    System.Collections.IEnumerator IEGotoGuild(PRIVORAGuildGoto guildGoto = PRIVORAGuildGoto.GuildInfo) {
		if (IFix.WrappersManagerImpl.IsPatched(8610))
		{
			return (System.Collections.IEnumerator)IFix.WrappersManagerImpl.GetPatch(8610).__Gen_Wrap_273(this,guildGoto);
		}

        return GotoGuildRoutine(guildGoto);
    }

    System.Collections.IEnumerator GotoGuildRoutine(PRIVORAGuildGoto guildGoto) {
        // Row 1 of the const data table holds the guild unlock thresholds used below.
        PRIVORAConstData managerData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
        if (managerData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            yield break;
        }
        // Only players below both limits are blocked, so reaching either the club level or the VIP
        // level opens the feature.
        if (DFCGM.current.PRIVORAPlayerClub.vipLevel < managerData.societyOpenVipLv && DFCGM.current.PRIVORAPlayerClub.level < managerData.societyOpenLv)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format("俱乐部等级达到{0}级或VIP等级达到{1}级后开放此功能！", managerData.societyOpenLv,managerData.societyOpenVipLv)), 1.5f);
            yield break;
        }
        PRIVORAGetClubSocietyIdWrapper wrapper = new PRIVORAGetClubSocietyIdWrapper();
        // Waits for the server request to finish; on a server error the routine ends with no
        // message and leaves the board open.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        // Copies the fetched id into the player club, which is where the checks below read it.
        wrapper.syncToMemory();
        // -99 stops with a data error, -1 opens the guild base board, and any other id opens the
        // guild info board at the guildGoto section.
        if(DFCGM.current.PRIVORAPlayerClub.societyId == -99)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会数据不对"), 1.5f);
            yield break;
        }
        if(DFCGM.current.PRIVORAPlayerClub.societyId == -1)
        {
            CMM.current.ui.show<PRIVORAGuildBaseInfoBoard>("Prefabs/UI/Guild/");
        }
        else
        {
            CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(guildGoto);

            
        }
        
        // Close runs only on this success path; every early exit above leaves the board open.
        Close();

        yield return new WaitForEndOfFrame();
    }
    void GotoAllCup()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8617))
		{
		    IFix.WrappersManagerImpl.GetPatch(8617).__Gen_Wrap_2(this);
		    return;
		}

        CMM.current.ui.showScale<PRIVORACupMatchAllInfoBorad>("Prefabs/UI/CupMatch/");
        Close();
    }
    void Close()
    {
		if (IFix.WrappersManagerImpl.IsPatched(8591))
		{
		    IFix.WrappersManagerImpl.GetPatch(8591).__Gen_Wrap_2(this);
		    return;
		}

        // Closes the parent PRIVORACountDownAllBorad, so choosing any row dismisses the whole
        // list.
        transform.PRIVORAFindInParents<PRIVORACountDownAllBorad>().transform.PRIVORAClose(true);
    }
}
