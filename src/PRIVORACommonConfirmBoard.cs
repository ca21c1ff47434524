/*
 * Shows a reward confirmation board: loadData clears the content container and spawns one
 * PRIVORADisplayItem per entry of the item group, and the confirm button runs OnConfirm as a
 * coroutine. Before confirming, callers set flags, board references and the sound through
 * SetTurntable, SetTask, SetSevenDays, FromOpenEgg and setIsPlay. OnConfirm reads these to refresh
 * a turntable or task board and, after opening eggs, to open tutorial dialogues by guide progress.
 * Start plays audio_, so a setter must run before Start for its sound to be used. Every confirm
 * ends with loadAnimation closing the board.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 通用的奖励确认框
/// </summary>
public class PRIVORACommonConfirmBoard :PRIVORAMaskBehaviour
{
    
    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    protected PRIVORAItemGroup itemGroup_;

    /// <summary>
    /// Default sound, replaced by each Set* call.
    /// </summary>
    private string audio_ = "Audio/commonAward";

    private bool openEggs_ = false;

    /// <summary>
    /// Read only by loadAnimation.
    /// </summary>
    private bool isPlay_ = true;

    /// <summary>
    /// Time of the last accepted click, used by the 0.5-second debounce in confirmClick; it starts
    /// at 0.
    /// </summary>
    private float tempTime_;

    private PRIVORATurntableBoard turntableBoard_;
    private bool isturntable = false;

    /// <summary>
    /// //在任务中使用
    /// </summary>
    private PRIVORATaskBoard taskBoard_;
    private bool istask = false;

    private PRIVORASevenDaysBoard sevenDaysBoard_;
    private bool issevenDays_ = false;

    private int day_;

    void Awake()
    {
        // The listener is added once in Awake, and loadData does not add it again, so reloading
        // content does not stack handlers.
        confirmButton_.onClick.AddListener(confirmClick);
    }

    public virtual void Start()
    {
        CMM.current.playSoundEffect(audio_);
    }

    public virtual IEnumerator loadData(PRIVORAItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;
        // Old children are removed first so a reused board does not keep items from an earlier
        // group.
        UIDFCExtend.PRIVORARemoveAllChildren(accessoryContentTrans_);
        for (int i = 0, max = itemGroup.groupItems.Length; i < max; i++)
        {
            var groupItem = itemGroup.groupItems[i];
            var accessory = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", accessoryContentTrans_);
            accessory.ChangeSize(100, 100);
            accessory.loadData(groupItem, true,true);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 从开宝箱调用
    /// </summary>
    /// <param name="openEggs"></param>
    public void FromOpenEgg(bool openEggs = true)
    {
        this.openEggs_ = openEggs;
    }

    protected void confirmClick()
    {
        // Example: after an accepted click at 3.0 s, a click at 3.2 s is ignored, while one at 3.6
        // s starts OnConfirm and becomes the new reference. With tempTime_ still 0, any click
        // before Time.time 0.5 is also dropped.
        if (Time.time - this.tempTime_ < 0.5f)
        {
            return;
        }
        this.tempTime_ = Time.time;
        this.StartCoroutine(this.OnConfirm());
    }

    protected virtual IEnumerator OnConfirm()
    {
        // Both the flag and the reference are checked, so a null board is skipped even after
        // SetTurntable.
        if (this.isturntable && this.turntableBoard_ != null)
        {
            this.turntableBoard_.OnUpdata();
        }
        if (this.istask && this.taskBoard_ != null)
        {
            this.taskBoard_.OnUpdata(true);
        }
        // In the non-debug state, between Guide1003 and Guide1013, dialogue 1014 opens once guides
        // 1010 to 1012 are passed, otherwise 1010 opens while 1106 is unpassed. In the debug
        // state, guides 1010 to 1015 are closed first, then 1100 opens if 1013 is passed and 1106
        // is not.
        if (openEggs_)
        {
            if (!CMM.current.getDebugState())
            {
                if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1003) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013))
                {
                    if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1010) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1011) && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012))
                    {
                        CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1014 });
                    }
                    else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
                    {
                        CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1010 });
                    }
                }
            }
            else
            {
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1010);
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1011);
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1012);
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1013);
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1014);
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1015);
                if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
                {
                    CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1100 });
                }
            }
            // These later checks run in both states, so one confirm can open more than one guide
            // dialogue.
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)&&!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1107 });
            }
            //获取球星
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1402)&&!DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1400 });
            }
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide10304) && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10300 });
            }
        }
        // The board closes on every confirm, after any refresh and guide dialogues have been
        // requested.
        this.loadAnimation();
        yield break;
    }

    /// <summary>
    /// Makes confirming call the turntable's OnUpdata, and swaps the sound played by Start.
    /// </summary>
    public void SetTurntable(PRIVORATurntableBoard borad_, string audio)
    {
        this.isturntable = true;
        this.turntableBoard_ = borad_;
        this.audio_ = audio;
    }

    /// <summary>
    /// Makes confirming call the task board's OnUpdata(true), and swaps the sound played by Start.
    /// </summary>
    public void SetTask(PRIVORATaskBoard borad_, string audio)
    {
        this.istask = true;
        this.taskBoard_ = borad_;
        this.audio_ = audio;
    }

    public void SetSevenDays(PRIVORASevenDaysBoard borad_,int day, string audio)
    {
        this.issevenDays_ = true;
        this.sevenDaysBoard_ = borad_;
        this.audio_ = audio;
        this.day_ = day;
    }

    public void setIsPlay(bool isPlay = true)
    {
        this.isPlay_ = isPlay;
    }

    private void loadAnimation()
    {
        if (this.isPlay_)
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
        else
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }
}
