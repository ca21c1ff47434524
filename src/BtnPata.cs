/*
 * Drives the Pata button: on enable it loads ConstData with id 1 once and shows the lock icon
 * while the club level is below pataLv. A click repeats the level check, hides the guide effect
 * and opens the Pata match board as the last shown board.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnPata : CCButtonClickBehaviour
{
    public Image redImage;
    public GameObject GuideFX;
    public Animator pveAnimotor;

    public GameObject trail;

    public Image DoubleDrop;

    public GameObject suo_;




    DateTime timecount;
    private DateTime servertime;
    private bool startime;//是否开始计时
    private float timecountdown;

    private ConstData constData_;

    protected override IEnumerator SyncClick()
    {
        if (GM.current.playerClub.level < constData_.pataLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", constData_.pataLv)), 1.5f);
            yield break;
        }

        if (GuideFX != null)
            GuideFX.SetActive(false);
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "PataMatchBoard";
        CMM.current.ui.showScale<PataMatchBoard>();
        yield return new WaitForEndOfFrame();
    }

    void OnEnable()
    {
        // Loaded lazily and cached, so SyncClick relies on OnEnable having run first.
        if (constData_ == null)
        {
            constData_ = CCEntityFactory.create<ConstData>(1);
        }
        DoubleDrop.gameObject.SetActive(false);
        suo_.SetActive(GM.current.playerClub.level < constData_.pataLv);
    }


    public void showFirstFx()
    {
        StartCoroutine(ShowFx());
    }

    /// <summary>
    /// Shows GuideFX after half a second.
    /// </summary>
    IEnumerator ShowFx()
    {


        yield return new WaitForSeconds(.5f);
        if (GuideFX != null)
            GuideFX.SetActive(true);

        yield return new WaitForFixedUpdate();
    }
}
