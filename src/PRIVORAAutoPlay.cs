/*
 * Play-mode control that switches three indicator images between auto, half-auto and manual, and
 * shows or hides the objects in hideObjs_ to match. OnEnable applies the auto layout when the core
 * manager is already in auto-play mode. It also shows the guide effect when the club reports that
 * guide condition. Objects are matched by their exact names, so renaming "PRIVORAGamePoint" or
 * "PRIVORARadarPanel" changes how they are treated.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class PRIVORAAutoPlay : PRIVORAButtonClickBehaviour
{
    [SerializeField] 
    private GameObject[] hideObjs_; // 隐藏显示

    [SerializeField]
    protected Image autoPlayImg_; // 托管图片
    [SerializeField]
    protected Image halfAutoPlayImg_; // 半托管图片
    [SerializeField]
    protected Image handPlayImg_; // 手动图片

    [SerializeField] private GameObject guide_fx; // 引导特效

    protected override void Awake()
    {
        // In GoldenAwards matches the button moves 8 units down in local y before the base Awake
        // runs.
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards) {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y-8, transform.localPosition.z);
        }

        base.Awake();
    }

    void OnEnable()
    {
        if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay)
        {
            enableAutoPlay();
        }
        // The effect is hidden first, so it is shown only when the club check passes on this
        // enable.
        guide_fx.SetActive(false);
        if (DFCGM.current.PRIVORAPlayerClub.isAutoPlayGuideFinishUseForLock())
        {
            guide_fx.SetActive(true);
        }
    }

    protected override IEnumerator SyncClick()
    {
        yield break;
    }

    /// <summary>
    /// The game point object keeps its active state and is only repositioned, the radar panel is
    /// left as it is, and every other object is hidden.
    /// </summary>
    private void enableAutoPlay() {
        autoPlayImg_.gameObject.SetActive(true);
        halfAutoPlayImg_.gameObject.SetActive(false);
        handPlayImg_.gameObject.SetActive(false);
        for (int i = 0, n = hideObjs_.Length; i < n; i++)
        {
            if(hideObjs_[i].name.Equals("PRIVORAGamePoint")){
                hideObjs_[i].GetComponent<PRIVORAGamePoint>().setResetPos();
            }else if(!hideObjs_[i].name.Equals("PRIVORARadarPanel"))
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
        // Every object is shown. The game point object is activated first if needed, because
        // setResetPos and OnShow are called on it next.
        for (int i = 0, n = hideObjs_.Length; i < n; i++)
        {
            if (hideObjs_[i].name.Equals("PRIVORAGamePoint"))
            {
                if (!hideObjs_[i].activeSelf)
                {
                    hideObjs_[i].SetActive(true);
                }
                hideObjs_[i].GetComponent<PRIVORAGamePoint>().setResetPos();
                hideObjs_[i].GetComponent<PRIVORAGamePoint>().OnShow();
            }
            else
            {
                hideObjs_[i].gameObject.SetActive(true);
            }
        }
    }

    private void enableHandPlay()
    {
        // Counts each switch to manual play on the core manager before the layout changes.
        PRIVORACoreGameManager.current.useHandPlayNumber++;

        autoPlayImg_.gameObject.SetActive(false);
        halfAutoPlayImg_.gameObject.SetActive(false);
        handPlayImg_.gameObject.SetActive(true);
        for (int i = 0, n = hideObjs_.Length; i < n; i++)
        {
            if (hideObjs_[i].name.Equals("PRIVORAGamePoint"))
            {
                if (!hideObjs_[i].activeSelf)
                {
                    hideObjs_[i].SetActive(true);
                }
                hideObjs_[i].GetComponent<PRIVORAGamePoint>().setResetPos();
                hideObjs_[i].GetComponent<PRIVORAGamePoint>().OnShow();
            }
            else
            {
                hideObjs_[i].gameObject.SetActive(true);
            }
        }

        // Switching to manual play hides the guide effect if it is showing.
        if (guide_fx != null && guide_fx.activeSelf) {
            guide_fx.SetActive(false);
        }
    }

}
