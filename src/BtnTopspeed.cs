/*
 * Drives the top-speed match button. OnEnable caches ConstData row 1 and sets the lock, guide
 * effect, red dot and double-drop badge. Update keeps the dot in step with its global flag and
 * opens a one-time guide dialog. The click checks the opening level, records guide 1002 when due
 * and opens TopspeedMatchBoard. GuideCommunitySpeak receives this instance, and showFirstFx can
 * bring the guide effect back after a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using GFDataCenter;

public class BtnTopspeed : CCButtonClickBehaviour
{
    public Image redImage;
    public GameObject GuideFX;
    public Animator pveAnimotor;
    public GameObject trail;
    public Image DoubleDrop;
    public GameObject suo_;

    protected override IEnumerator SyncClick()
    {
        // Relies on OnEnable having filled constData; a click before that would find the field
        // null.
        if(GM.current.playerClub.level < constData.topSpeedOpenLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能",constData.topSpeedOpenLv)), 1.5f);
            yield break;
        }
        if (GM.current.playerClub.needGuide(1001) && !GM.current.playerClub.needGuide(1002))
        {
            GuideNotForceWrapper p = new GuideNotForceWrapper();
            p.guideIds = "1002";
            yield return StartCoroutine(p.sync());
            if (p.hasServerError)
                yield break;
            p.syncToMemory();
            p = null;
        }

        if (GuideFX != null)
            GuideFX.SetActive(false);

        CMM.current.ui.showScale<TopspeedMatchBoard>();
        GM.current.lastShowBoard = nameof(TopspeedMatchBoard);
        yield return new WaitForEndOfFrame();
    }

    private ConstData constData;
    private void OnEnable()
    {
        if(constData == null)
            constData = CCEntityFactory.create<ConstData>(1);
        DoubleDrop.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false);
        if (GM.current.playerClub.needGuide(1001) && !GM.current.playerClub.needGuide(1002))
        {
            if (GuideFX != null)
                GuideFX.SetActive(true);
        }

        if (GM.current.playerClub.level < constData.topSpeedOpenLv)
        {
            suo_.SetActive(true);
        }
        else
        {
            suo_.SetActive(false);
        }
    }

    void Update()
    {
        // Setting LockNoForceGuide first keeps this from opening the dialog again every frame
        // while the lock stays set.
        if (GM.current.playerClub.isJiSuSaiOpen() && !GM.current.playerClub.LoadingBusy && !GM.current.playerClub.LockNoForceGuide)
        {
            GM.current.playerClub.LockNoForceGuide = true;
            GuideCommunitySpeak board = CMM.current.ui.show<GuideCommunitySpeak>();
            board.loadData(new int[] { 1001 });
            board.btnTopspeed = this;
        }


        // Writes only when the flag and the dot differ, so the dot follows notifyTopspeedMatch
        // both on and off.
        if (CCGlobalVariable.notifyTopspeedMatch != redImage.gameObject.activeSelf)
        {
            redImage.gameObject.SetActive(CCGlobalVariable.notifyTopspeedMatch);
        }


        // Checks the Image component's enabled state, not the GameObject's; the badge is hidden
        // again only by OnEnable.
        if (DoubleDrop.enabled && CCGlobalVariable.notifyDoubleTopspeed)
        {
            DoubleDrop.gameObject.SetActive(true);
        }
    }


    public void showFirstFx()
    {
        StartCoroutine(ShowFx());
    }

    IEnumerator ShowFx()
    {
        yield return new WaitForSeconds(1f);
        if (GuideFX != null)
        {
            GuideFX.SetActive(true);
        }
        yield return new WaitForFixedUpdate();
    }
}
