/*
 * Play-mode toggle button with three modes: AutoPlay, HalfAutoPlay and HandPlay. Each click moves
 * HalfAutoPlay to AutoPlay, AutoPlay to HandPlay during pass training (else HalfAutoPlay), and
 * HandPlay to HalfAutoPlay. It then stores the choice as flagOfAutoPlay 1, 2 or 3 in a per-account
 * MatchDiskData. The enable methods show the image for the mode and set the hideObjs_ panels.
 * OnEnable reapplies the current playMode whenever the button appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GFDataCenter;

public class AutoPlay : CCButtonClickBehaviour {


    [SerializeField]
    private GameObject[] hideObjs_;

    [SerializeField]
    protected Image autoPlayImg_;

    [SerializeField]
    protected Image halfAutoPlayImg_;

    [SerializeField]
    protected Image handPlayImg_;

    [SerializeField]
    private GameObject guide_fx;

    protected override void  Awake()
    {

        // In GoldenAwards matches the button sits 8 units lower, moved before the base Awake runs.
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8f, transform.localPosition.z);
        base.Awake();
    }


    void OnEnable()
    {
            
        if (CoreGameManager.current.playMode == PlayMode.AutoPlay) {
            enableAutoPlay ();    
        } else if (CoreGameManager.current.playMode == PlayMode.HalfAutoPlay) {
            enableHalfAutoPlay ();
		} else {
			enableHandPlay();
		}
        // guide_fx is set after the mode is applied because enableHandPlay hides it. It is then
        // shown only while isAutoPlayGuideFinishUseForLock returns true.
        guide_fx.SetActive(false);
        if (GM.current.playerClub.isAutoPlayGuideFinishUseForLock())
        {
            guide_fx.SetActive(true);
        }

    }

    protected override System.Collections.IEnumerator SyncClick()
    {
        // While that guide check holds, a click first closes guide 20203 and syncs guides 20201 to
        // 20203. A server error ends the coroutine, leaving the mode unchanged.
        if (GM.current.playerClub.isAutoPlayGuideFinishUseForLock())
        {
            GM.current.playerClub.closeGuide(20203);
            GuideNotForceWrapper gn = new GuideNotForceWrapper();
            gn.guideIds = "20201,20202,20203";
            yield return StartCoroutine(gn.sync());
            if (gn.hasServerError)
            {
                yield break;
            }
            gn.syncToMemory();
            guide_fx.SetActive(false);
            gn = null;
        }

        // Example: from HandPlay a click gives HalfAutoPlay and a second gives AutoPlay. A third
        // gives HandPlay only if getIsPassTraining is true; otherwise it gives HalfAutoPlay again.
        if (CoreGameManager.current.playMode == PlayMode.HalfAutoPlay)
        {
            CoreGameManager.current.playMode = PlayMode.AutoPlay;
        }
        else if (CoreGameManager.current.playMode == PlayMode.AutoPlay)
        {
            //说明教学关已经开始，这个时候需要激活过人的按钮功能.
            CoreGameManager.current.joystickButtons.showPassFX();
			if (GM.current.playerClub.getIsPassTraining())
			{
				CoreGameManager.current.playMode = PlayMode.HandPlay;
			}
			else
			{
				CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;
			}
        }
        else
        {
            CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;
        }

        // The name joins channelId, areaId and accountId with underscores, so each account keeps
        // its own MatchDiskData. A missing file starts from a new instance.
        string csvFileName = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        MatchDiskData matchDiskData = DiskDataFactory.createFromDisk<MatchDiskData>(csvFileName + "_MatchDiskData");
        if (matchDiskData == null)
            matchDiskData = new MatchDiskData();

        if (CoreGameManager.current.playMode == PlayMode.AutoPlay)
        {
            matchDiskData.flagOfAutoPlay = 1;
            enableAutoPlay();
        }
        else if (CoreGameManager.current.playMode == PlayMode.HalfAutoPlay)
        {
            matchDiskData.flagOfAutoPlay = 2;
            enableHalfAutoPlay();
        }
        else
        {
            matchDiskData.flagOfAutoPlay = 3;
            enableHandPlay();
        }

        matchDiskData.saveResponse(csvFileName);

        yield return new WaitForEndOfFrame();
    }
    
    private void enableAutoPlay()
    {
        autoPlayImg_.gameObject.SetActive(true);
        halfAutoPlayImg_.gameObject.SetActive(false);
        handPlayImg_.gameObject.SetActive(false);

        // In AutoPlay, GamePoint keeps its visibility but has its position reset, RadarPanel is
        // left untouched, and every other listed object is hidden.
        for (int i=0, l= hideObjs_.Length; i< l;++i)
        {
            if (hideObjs_[i].name.Equals("GamePoint"))
            {
                hideObjs_[i].GetComponent<GamePoint>().setResetPos();
            }
            else if (!hideObjs_[i].name.Equals("RadarPanel"))
            {
                hideObjs_[i].gameObject.SetActive(false);
            }
        }
    }

    private void enableHalfAutoPlay()
    {
        autoPlayImg_.gameObject.SetActive(false);
        halfAutoPlayImg_.gameObject.SetActive(true);
        handPlayImg_.gameObject.SetActive(false);

        // Every listed object is shown. GamePoint is activated first if needed, so setResetPos and
        // OnShow run on an active object.
        for (int i = 0, l = hideObjs_.Length; i < l; ++i)
        {
            if(hideObjs_[i].name.Equals("GamePoint")){

                if(hideObjs_[i].activeSelf == false){
                    hideObjs_[i].SetActive(true);
                }
                hideObjs_[i].GetComponent<GamePoint>().setResetPos();
                hideObjs_[i].GetComponent<GamePoint>().OnShow();
            }else{
                hideObjs_[i].gameObject.SetActive(true);
            }
        }
    }
    private void enableHandPlay()
    {
        // Counts every call, including those from OnEnable, not only clicks.
        CoreGameManager.current.useHandPlayNumber++;
        autoPlayImg_.gameObject.SetActive(false);
        halfAutoPlayImg_.gameObject.SetActive(false);
        handPlayImg_.gameObject.SetActive(true);

        for (int i = 0, l = hideObjs_.Length; i < l; ++i)
        {
            if (hideObjs_[i].name.Equals("GamePoint"))
            {

                if (hideObjs_[i].activeSelf == false)
                {
                    hideObjs_[i].SetActive(true);
                }
                hideObjs_[i].GetComponent<GamePoint>().setResetPos();
                hideObjs_[i].GetComponent<GamePoint>().OnShow();
            }
            else {
                hideObjs_[i].gameObject.SetActive(true);
            }
    
        }
        // OnEnable turns guide_fx back on after this if the guide check still holds.
        if(guide_fx != null && guide_fx.activeSelf)
        {
            guide_fx.SetActive(false);
        }
    }


}
