/*
 * Shows the season reward list. Awake swaps the source image for the alternate image when debug
 * state is on. LoadData makes only the chosen season object visible, then starts a coroutine that
 * requests the reward list for the club's match type. On success, it rebuilds content_ with one
 * item per reward, handing each item its position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualifyAwardBoard : PRIVORAMaskBehaviour {

    #region "UI resource"
    [SerializeField]
    protected RectTransform content_;

    [SerializeField]
    protected GameObject[] seasonObj;

    [SerializeField]
    protected Image sourceImg, shenheImg;
    #endregion

    #region "data"
    #endregion

    #region "mono behaviour relative"
    private void Awake()
    {
        if (CMM.current.getDebugState())
        {
            sourceImg.gameObject.SetActive(false);
            shenheImg.gameObject.SetActive(true);
        }
    }
   
  
    public void LoadData( int index )
    {
        for (var i = 0; i < seasonObj.Length; i++)
        {
            seasonObj[i].SetActive(false);
        }
        // index must lie within seasonObj, or this throws after every object has been hidden.
        seasonObj[index].SetActive(true);
        StartCoroutine(IErankClick());
    }

    IEnumerator IErankClick() {

        var ws = new DFCgetSeasonRewardListInfoWrapper();
        ws.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(ws.sync());

        // On a server error the coroutine ends before clearing, so the previous rows remain.
        if (ws.hasServerError) yield break;
        ws.syncToMemory();
        //创建
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        for (int i = 0, length = ws.rewardArray.Length; i < length; i++) {
            var info = ws.rewardArray[i];
            CMM.current.ui.show<PRIVORAQualifyAwardItem>("Prefabs/UI/Lineup/", content_).load(info, i);
            // Waiting for the end of the frame after each row spreads their creation over several
            // frames.
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region "custom"
    #endregion
}
