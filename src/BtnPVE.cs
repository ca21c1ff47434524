/*
 * Runs the career-match button, which opens CareerMatchBoard once the club level is above 2 and
 * shows a lock icon and a message below that. Enabling it sets the lock, the guide highlight and
 * the double-drop badge. A click may first sync guide 5152 to the server. Update turns the badge
 * on from global flags.
 */
using System.Collections;
using UnityEngine;
using GFDataCenter;

public class BtnPVE : CCButtonClickBehaviour {
    public GameObject GuideFX;

    public Animator pveAnimotor;

    public GameObject trail;

    public UnityEngine.UI.Image DoubleDrop;
    public GameObject suo_;

    private void OnEnable() {
        // A level above 2 means 3 or higher, the same threshold SyncClick uses. The highlight
        // appears only once guide 5152 no longer needs to run.
        if (GM.current.playerClub.level > 2 && !GM.current.playerClub.needGuide(5152) && GuideFX != null) {
            GuideFX.SetActive(true);
        }
        if (GM.current.playerClub.level > 2) {
            suo_.SetActive(false);
        } else {
            suo_.SetActive(true);
        }
        // The badge starts hidden on every enable, and Update shows it again when a double-drop
        // flag is set.
        DoubleDrop.gameObject.SetActive(false);
    }

    protected override IEnumerator SyncClick() {
        if (GM.current.playerClub.isTuiChuLianSaiYinDao()) {
            GuideNotForceWrapper s = new GuideNotForceWrapper();
            s.guideIds = 5152.ToString();
            // Waits for the server round-trip before changing local state. On a server error the
            // click ends here, so the guide is not marked and the board does not open.
            yield return StartCoroutine(s.sync());

            if (s.hasServerError) {
                yield break;
            }
            s.syncToMemory();
            GuideFX.SetActive(false);
            GM.current.SendGuideTaskId("世巡赛按钮");
        }
        if (GM.current.playerClub.level > 2) {
            GM.current.resetLastShowBoard();
            CMM.current.ui.show<CareerMatchBoard>();
            yield return new WaitForEndOfFrame();
        }else {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到3级后开放此功能"), 1.5f);
        }
    }

    public void showFirstFx() {
        StartCoroutine(ShowFx());
    }

    private IEnumerator ShowFx() {
        yield return new WaitForSeconds(1);
        if (GuideFX != null) {
            GuideFX.SetActive(true);
        }
        yield return new WaitForFixedUpdate();
    }

    private void Update() {
        // Tests whether the Image component is enabled, not whether its object is active. Nothing
        // here hides the badge again until the next OnEnable.
        if (DoubleDrop.enabled) {
            if (CCGlobalVariable.notifyDoubleCarrer || CCGlobalVariable.notifyDoubleEliteCarrer) {
                DoubleDrop.gameObject.SetActive(true);
            }
        }
    }
}
