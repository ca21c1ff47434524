/*
 * Runs a guide dialogue panel that steps through a list of guide ids, showing each entry's text,
 * speaker name and optional voice clip from a table of GuideState records, and may dress a 3D
 * assistant model inside the panel. Awake wires the button and loads the table, loadData sets the
 * id list and shows the first entry, and each click shows the next entry until the list runs out.
 * After that, a click runs OnHandPosClick, which picks a closing action from the first id alone.
 * currentIndex is the shared cursor: it is -1 while nothing is loaded, and after each refresh it
 * points one past the entry on screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuideCommonMatchSpeak : CCMaskBehaviour
{
    [SerializeField]
    protected Button handPosButton_;

    [SerializeField]
    protected Text context_;

    [SerializeField]
    protected Text name_;

    [SerializeField]
    protected Transform role3D;

    /// <summary>
    /// Every GuideState the factory builds from its source; refreshId searches it linearly by id on
    /// each step.
    /// </summary>
    protected GuideState[] guideStates_;

    /// <summary>
    /// Ids shown in order; the first one also picks the cloth argument in Start and the closing
    /// branch in OnHandPosClick.
    /// </summary>
    public int[] guideIds_ = new int[0];

    /// <summary>
    /// Stays -1 until loadData gets a non-empty list; afterwards it is the index of the next id to
    /// show.
    /// </summary>
    public int currentIndex = -1;

    //内建点击事件
    protected void Awake()
    {
        // The same button both advances the dialogue and finishes it, so click decides which one
        // to do.
        handPosButton_.onClick.AddListener(click);
        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    GameObject real3DBallerObj_;
    AssistantJersey assistantJersey;
    private void Start()
    {

        // Start leaves role3D empty when the club cannot load a model or has none worn.
        if (!GM.current.playerClub.CanLoadAssistantJerseyModel)
            return;

        assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
        if (assistantJersey == null)
            return;

        var path = "Prefabs/DressingGirl/" + assistantJersey.modelName;
        var name = assistantJersey.modelName + "(Clone)";
        real3DBallerObj_ = GM.current.objectPool.pop(name, path, role3D.transform);
        real3DBallerObj_.layer = LayerMask.NameToLayer("UI");
        // GetComponentsInChildren includes the root's own Transform, so the root and every child
        // part end up on the UI layer.
        foreach (var a in real3DBallerObj_.GetComponentsInChildren<Transform>())
        {
            a.gameObject.layer = LayerMask.NameToLayer("UI");
        }
        if (real3DBallerObj_ != null)
        {
            var girlCloth = real3DBallerObj_.GetComponent<girlClothChose>();
            // Guide 5105 passes -3 to changeCloth; every other guide passes 0.
            if (guideIds_[0] == 5105)
            {
                girlCloth.changeCloth(assistantJersey,-3);
            }
            else
            {
                girlCloth.changeCloth(assistantJersey, 0);
            }
        }
    }

    //内建点击事件
    protected virtual void click()
    {

        // With ids [a, b], loadData shows a and sets the index to 1, the first click shows b and
        // sets it to 2, and the second click finds 2 > 1 and closes. With an empty list the index
        // stays -1, -1 <= -1 holds, and refreshId does nothing, so clicks never advance.
        if (currentIndex <= guideIds_.Length - 1)
        {
            refreshId();
        }
        else
        {
            StartCoroutine(OnHandPosClick());
        }
    }

    //内建刷新事件

    protected virtual void refreshId()
    {
        // -1 means no list has been loaded, so nothing is shown and the cursor is not moved.
        if (currentIndex != -1)
        {
            var v_currentState = guideStates_.FirstOrDefault(a => a.id == guideIds_[currentIndex]);
            if (context_ != null)
            {
                context_.text = v_currentState.context;

                //语音部分
                if (v_currentState.voice != null)
                {
                    var clip = "Audio/BabyAudio/" + v_currentState.voice;
                    CMM.current.PlaySoundEffectBaby(clip);
                }
                // For ids 5130 and 112, context is treated as a format string whose {0} is filled
                // from per-account disk data. Its key joins channel, area and account, so channel
                // c, area 3 and account 7 give "c_3_7_UserLocalDiskData". If no data loads, the
                // unformatted text stays.
                if (v_currentState.id == 5130 || v_currentState.id == 112)
                {
                    var v_userLocalDiskData = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");
                    if (v_userLocalDiskData != null)
                    {
                        context_.text = string.Format(v_currentState.context, v_userLocalDiskData.freeFirstDiamonDrawCard);
                    }
                }

            }

            if (name_ != null)
            {
                name_.text = v_currentState.name;
            }
            // The cursor advances even when context_ or name_ is unassigned, so stepping still
            // reaches the end.
            currentIndex += 1;
        }
    }

    //加载引导时候的数据

    public void loadData(int[] guideIds)
    {
        guideIds_ = guideIds;
        // An empty list leaves currentIndex unchanged, so the following refresh shows nothing if
        // it is still -1.
        if (guideIds_.Length >= 1)
            currentIndex = 0;
        refreshId();
    }

    /// <summary>
    /// OnHandPosClick sets this for many guide ids instead of closing the panel; this class never
    /// reads it.
    /// </summary>
    public bool isRealClose = false;
    //手动关闭页面并且显示下一步引导

    protected IEnumerator OnHandPosClick()
    {
        // Every branch tests the same first id, so at most one runs. For an id not listed, nothing
        // happens, the panel stays open, and later clicks call this again because the cursor stays
        // past the end.
        if (guideIds_[0] == 54)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 53)
        {
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 55)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 56)
        {
            isRealClose = true;
        }
        if(guideIds_[0]==59 || guideIds_[0] == 60)
        {

            // Ballers 8 to 10 of team A resume moving and the ball's collider is switched off
            // before the panel closes.
            CoreGameManager.current.teamA.ballers[8].stopTickMoveTo = false;
            CoreGameManager.current.teamA.ballers[9].stopTickMoveTo = false;
            CoreGameManager.current.teamA.ballers[10].stopTickMoveTo = false;
            CoreGameManager.current.football.setColliderEnabled(false);
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 64)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 65)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 66)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 601)
        {
            // The pattern used below: mark the guide done with closeGuide, open the next step's
            // panel and close this one.
            GM.current.playerClub.closeGuide(601);
            UIExtend.CCClose(transform, true);
            CMM.current.ui.show<GuideStep6_2>();
        }
        if (guideIds_[0] == 604)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 606)
        {
            GM.current.playerClub.closeGuide(606);
            CMM.current.ui.show<GuideStep6_7>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 609)
        {
            GM.current.playerClub.closeGuide(609);
            CMM.current.ui.show<GuideStep6_10>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 612)
        {
            GM.current.playerClub.closeGuide(612);
            // Game time scale is restored before this panel closes.
            CoreGameManager.current.resetTimeScale();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 614)
        {
            GM.current.playerClub.closeGuide(614);
            CoreGameManager.current.resetTimeScale();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 616)
        {
            GM.current.playerClub.closeGuide(616);
            CoreGameManager.current.resetTimeScale();
            CMM.current.ui.show<GuideStep6_17>();
            UIExtend.CCClose(transform, true);
        }
        if(guideIds_[0] == 618)
        {
            GM.current.playerClub.closeGuide(618);
            CMM.current.ui.show<GuideStep6_19>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 621)
        {
            GM.current.playerClub.closeGuide(621);
            CMM.current.ui.show<GuideStep6_22>();
            UIExtend.CCClose(transform, true);
        }

        if (guideIds_[0] == 20001)
        {
            GM.current.playerClub.closeGuide(20001);
            // Switches to camera 1 but keeps the panel open and only sets the flag.
            CoreGameManager.current.switchCameras.Switch(1);
            isRealClose = true;
        }
        if (guideIds_[0] == 20003)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20007)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20009)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20010)
        {
            isRealClose = true;
        }
        if(guideIds_[0] == 20012)
        {
            isRealClose = true;
        }
        if(guideIds_[0] == 20101)
        {
            GM.current.playerClub.closeGuide(20101);
            isRealClose = true;
        }
        if (guideIds_[0] == 20103)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20107)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20108)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20109)
        {
            isRealClose = true;
        }
        if(guideIds_[0] == 20112)
        {
            isRealClose = true;
        }
        if (guideIds_[0] == 20110)
        {
            isRealClose = true;
        }
        if (guideIds_[0]==20202)
        {
            GM.current.playerClub.closeGuide(20202);
            CMM.current.ui.show<GuideStepPushAuto>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 20401)
        {
            GM.current.playerClub.closeGuide(20401);
            CMM.current.ui.show<GuideStepPushPause>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 20403)
        {
            GM.current.playerClub.closeGuide(20403);
            CMM.current.ui.show<GuideStepZhanShuZLTP>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 20405)
        {
            GM.current.playerClub.closeGuide(20405);
            CMM.current.ui.show<GuideStepZhanShuGSPH>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 20407)
        {
            GM.current.playerClub.closeGuide(20407);
            CMM.current.ui.show<GuideStepZhanShuOver>();
            UIExtend.CCClose(transform, true);
        }
        if (guideIds_[0] == 20502)
        {
            GM.current.playerClub.closeGuide(20502);
            CMM.current.ui.show<GuideStepTiaoGuo>();
            UIExtend.CCClose(transform, true);
        }

        // All work above runs at once on the first step; the coroutine then waits one end of frame
        // and finishes.
        yield return new WaitForEndOfFrame();
    }

}
