/*
 * Runs the qualifying button, which opens QualifyingBoard when the club level reaches qualifingLv
 * from ConstData entry 1. OnEnable loads that entry once and caches it, so SyncClick depends on
 * the button having been enabled first. Below the threshold the lock shows and a click only shows
 * a message.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnQualifing : CCButtonClickBehaviour {
    public Image redImage;

    public GameObject GuideFX;

    public Animator pveAnimotor;

    public GameObject trail;

    public Image DoubleDrop;

    public Text time;

    public GameObject suo_;

    private System.DateTime timecount;

    private System.DateTime servertime;

    private bool startime;

    private float timecountdown;

    private ConstData constData_;

    protected override IEnumerator SyncClick() {
        // This is a strict less-than test: with qualifingLv 5, level 5 opens the board and level 4
        // gets the message.
        if (GM.current.playerClub.level < constData_.qualifingLv) {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", constData_.qualifingLv)), 1.5f);
            yield break;
        }
        if (GuideFX != null) {
            GuideFX.SetActive(false);
        }
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "QualifyingBoard";
        CMM.current.ui.showScale<QualifyingBoard>();
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable() {
        if (constData_ == null) {
            constData_ = CCEntityFactory.create<ConstData>(1);
        }
        DoubleDrop.gameObject.SetActive(false);
        // The lock is active exactly when a click would be refused.
        suo_.SetActive(GM.current.playerClub.level < constData_.qualifingLv);
    }

    public void showFirstFx() {
        StartCoroutine(ShowFx());
    }

    private IEnumerator ShowFx() {
        yield return new WaitForSeconds(0.5f);
        if (GuideFX != null) {
            GuideFX.SetActive(true);
        }
        yield return new WaitForFixedUpdate();
    }
}
