/*
 * Guide step 200. Its hand button and effect are hidden after Awake and shown by onLoad. When wait
 * is false they appear at once; when wait is true a coroutine shows them and also sends guide task
 * id 200 through DFCGM. Clicking the hand position closes guide 200 in the player's club, sends
 * SyncClick to the PRIVORABtnCoach under the same parent, and closes this step. Update also closes
 * the step once guide 200 is passed. iol and iom call the base Awake and OnHandPosClick directly.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IFix;

public class PRIVORAGuideClickCoachBtn : PRIVORAGuideStep
{
    public Transform Fx;

    protected override void Awake()
    {
        if (WrappersManagerImpl.IsPatched(7215))
        {
            WrappersManagerImpl.GetPatch(7215).__Gen_Wrap_2(this);
            return;
        }
        this.guideId = 200;
        base.Awake();
        // These stay hidden here so nothing appears until onLoad runs.
        this.handPosButton_.gameObject.SetActive(false);
        this.Fx.gameObject.SetActive(false);
    }

    public void onLoad(bool wait)
    {
        if (WrappersManagerImpl.IsPatched(6072))
        {
            WrappersManagerImpl.GetPatch(6072).__Gen_Wrap_51(this, wait);
            return;
        }
        // Only the wait path sends the guide task id; with wait false the button and effect are
        // shown but no message goes out.
        if (wait)
        {
            this.StartCoroutine(load());
        }
        else
        {
            this.handPosButton_.gameObject.SetActive(true);
            this.Fx.gameObject.SetActive(true);
        }
    }

    System.Collections.IEnumerator load()
    {
        if (WrappersManagerImpl.IsPatched(6073))
        {
            return WrappersManagerImpl.GetPatch(6073).__Gen_Wrap_11(this);
        }
        return LoadRoutine();
    }

    System.Collections.IEnumerator LoadRoutine()
    {
        this.handPosButton_.gameObject.SetActive(true);
        this.Fx.gameObject.SetActive(true);
        //为引导第一步，项目开始的时候必须发一个锁引导的网络消息
        DFCGM.current.SendGuideTaskId(200);
        // StartCoroutine runs the steps before this yield at once, so showing and sending happen
        // during onLoad itself; the coroutine only finishes on the next frame.
        yield return null;
    }

    override protected System.Collections.IEnumerator OnHandPosClick()
    {
        if (WrappersManagerImpl.IsPatched(7216))
        {
            return WrappersManagerImpl.GetPatch(7216).__Gen_Wrap_11(this);
        }
        return OnHandPosClickRoutine();
    }

    private System.Collections.IEnumerator OnHandPosClickRoutine()
    {
        DFCGM.current.PRIVORAPlayerClub.closeGuide(this.guideId);
        // Throws if no PRIVORABtnCoach exists under the parent.
        this.transform.parent.GetComponentInChildren<PRIVORABtnCoach>().SendMessage("SyncClick");
        UIDFCExtend.PRIVORAClose(this.transform, true);

        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        if (WrappersManagerImpl.IsPatched(7223))
        {
            WrappersManagerImpl.GetPatch(7223).__Gen_Wrap_2(this);
            return;
        }
        // This uses the literal 200 rather than guideId; the two are equal after Awake.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(200))
        {
            UIDFCExtend.PRIVORAClose(this.transform, true);
        }
    }

    public void iol()
    {
        base.Awake();
    }

    public System.Collections.IEnumerator iom()
    {
        return base.OnHandPosClick();
    }
}
