/*
 * Lists the colored eggs of one item group and opens them all through a single server request.
 * loadData keeps the group and an optional qualify result board, then a coroutine rebuilds the
 * content with one PRIVORAColoredEggCell per group item. The open-all button, guarded by
 * isClicked, sends every egg id, syncs the result into memory, shows it in a confirm board and
 * runs backHome(true); the back button runs backHome(false). backHome resets club and room state
 * and closes the result board in both cases, but shows the guide prompts only when the player
 * returns without opening eggs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;


public class PRIVORAColoredEggBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform content;
    [SerializeField]
    protected Button openAllBtn;
    [SerializeField]
    protected Button backHomeBtn;

    private PRIVORAQualifyResultBorad privoRaQualifyResultBorad_;
    private PRIVORAItemGroup privoRaItemGroup_;

    private bool isClicked;

    private void Start()
    {
        openAllBtn.onClick.AddListener(openAllClick);
        backHomeBtn.onClick.AddListener(backHomeClick);

        // The qualify guide is placed under uiStay; IEopenAll later clears uiStay under the same
        // condition before showing its own guide.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyOverMatch())
        {
            CMM.current.ui.show<PRIVORAGuideQualify_1002>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }
    }


    public void loadData(PRIVORAItemGroup privoRaItemGroup, PRIVORAQualifyResultBorad privoRaQualifyResultBorad = null)
    {
        privoRaQualifyResultBorad_ = privoRaQualifyResultBorad;
        privoRaItemGroup_ = privoRaItemGroup;
        StartCoroutine(loadEggData(privoRaItemGroup_.groupItems));

    }

    private IEnumerator loadEggData(PRIVORAItemGroupItem[] groupItems)
    {
        //清除所有孩子
        UIDFCExtend.PRIVORARemoveAllChildren(content);
        if (groupItems != null && groupItems.Length > 0)
        {
            for (int i = 0; i < groupItems.Length; i++)
            {
                PRIVORAColoredEggCell PRIVORAColoredEggCell_ = CMM.current.ui.show<PRIVORAColoredEggCell>(
                                                           "Prefabs/UI/Lineup/", content);
                PRIVORAColoredEggCell_.loadData(groupItems[i], this);
                // One cell is created per frame, so a group of 10 items takes 10 frames to fill.
                yield return new WaitForEndOfFrame();
            }
        }
    }


    public void RemoveEgg(PRIVORAItemGroupItem item)
    {
    }

    /// <summary>
    /// 全部打开
    /// </summary>
    private void openAllClick()
    {
        // The sound plays before the guard, so even an ignored second tap is heard.
        CMM.current.playSoundEffect("Audio/hitButton");

        // isClicked blocks a second request while one is in flight; it is cleared on server error
        // and after success.
        if (isClicked)
        {
            return;
        }
        isClicked = true;
        StartCoroutine(IEopenAll());

    }

    private IEnumerator IEopenAll()
    {
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyOverMatch())
        {
            //清除引导
            UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1003 });
        }

        PRIVORAOpenAllColoredEggWrapper load = new PRIVORAOpenAllColoredEggWrapper();

        // The id of every group item is sent, so all eggs open in one request.
        load.coloredEggIds = privoRaItemGroup_.groupItems.Select(a => a.id).ToArray();

        yield return StartCoroutine(load.sync());

        // On error nothing is synced or shown, and clearing isClicked lets the player try again.
        if (load.hasServerError)
        {
            isClicked = false;
            yield break;
        }


        // The server result is synced into memory before the confirm board is shown and backHome
        // runs.
        load.syncToMemory();

        PRIVORACommonConfirmBoard privoraCommonConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        // The confirm board's loadData is a coroutine that is started but not awaited, so the next
        // lines run once it first yields.
        StartCoroutine(privoraCommonConfirmBoard.loadData(load.itemGroup));
        privoraCommonConfirmBoard.FromOpenEgg(true);
        // backHome(true) resets state and closes the result board but skips the guide prompts.
        backHome(true);

        isClicked = false;
    }

    /// <summary>
    /// 返回主页
    /// </summary>
    private void backHomeClick()
    {
        backHome(false);
    }

    private void backHome(bool openEgg = false)
    {
        // Club state is reset, the lineup is synced and room data is cleared on every return,
        // whether or not eggs were opened.
        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        CMM.current.playBackgroudMusic("Audio/Home/community");
        DFCGM.current.PRIVORAPlayerClub.synLineupData();
        ///重置房间数据.
        DFCGM.current.PRIVORAPlayerClub.ResetRoomData();

        // privoRaQualifyResultBorad_ defaults to null in loadData, so it is closed only when one was
        // given.
        if (privoRaQualifyResultBorad_ != null)
        {
            UIDFCExtend.PRIVORAClose(privoRaQualifyResultBorad_.transform, true);
        }

        if (openEgg)
        {
            return;
        }

        // The three guide checks below are independent, so more than one guide speak panel can
        // open on a single return.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)
                && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            //领取1次
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1107 });
        }

        //引导 等级提升 1/2
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1402)
                && !DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
        {
            //打开训练场
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 1400 });
        }

        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10304)
                && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            //引导 解锁羁绊操作界面 1/3
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10300 });
        }
    }
}
