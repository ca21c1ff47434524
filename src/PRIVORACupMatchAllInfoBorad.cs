/*
 * Shows every cup match as a horizontally scrolling row of cells. Each load clears the row,
 * restores the width captured in `Awake`, fetches all match info from the server, and adds one
 * cell per match, one per frame. `reload` stops the tracked load before starting a new one; it
 * runs when the app resumes from pause and is called by cells whose countdown has run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchAllInfoBorad : PRIVORAMaskBehaviour {
    [SerializeField]
    protected RectTransform content;

    [SerializeField]
    protected GameObject tips;
    
    [SerializeField]
    protected Button  RuleBtn;
     IEnumerator loadTemp;
    float contentBaseWidth;

    void Awake() {
        RuleBtn.onClick.AddListener(RuleClick);
        contentBaseWidth = content.sizeDelta.x;
        tips.SetActive(false);
    }


    void OnEnable() {
        StartCoroutine(loadData());
    }


   public void reload() {
        if (loadTemp != null) {
            StopCoroutine(loadTemp);
        }

        loadTemp = loadData();
        StartCoroutine(loadTemp);
    }

    IEnumerator loadData()
    {
        content.PRIVORARemoveAllChildren();
        Vector2 baseSize = content.sizeDelta;
        baseSize.x = contentBaseWidth;
        content.sizeDelta = baseSize;
        getAllCupMatchInfoWrapper req = new getAllCupMatchInfoWrapper();
        yield return StartCoroutine(req.sync());
        // On a server error the row stays empty and the tips object keeps its current state.
        if (req.hasServerError) {
            yield break;
        }
        req.syncToMemory();
       
        if(req.allMatchBaseInfo!=null)
        {
            for (int i = 0, imax = req.allMatchBaseInfo.Length; i < imax; i++) {
                CMM.current.ui.show<PRIVORACupMatchAllInfoCell>("Prefabs/UI/CupMatch/", content).loadData(req.allMatchBaseInfo[i],this);
                yield return null;
            }
            // Five cells fit the base width and each extra cell adds 200, so 8 cells widen the
            // content by 600.
            if(content.childCount>5)
            {
                Vector2 tempSize=content.sizeDelta;
                tempSize.x+=(content.childCount-5)*200;
                content.sizeDelta=tempSize;
            }
            // Tips appear for an empty list here and for a null list below; nothing in this class
            // hides them again after `Awake`.
            if(content.childCount==0)
            {
                tips.SetActive(true);
            }
        }
        else
        {
            tips.SetActive(true);
        }
        
    }


    void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            reload();
        }
    }

    void RuleClick()
    {
        var board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        CMM.current.playSoundEffect("Audio/hitButton");
        board.load(PRIVORARuleType.CupMatch);
        board.setTitleText(DFCI.DFClocalize("杯赛规则"));
    }

}
