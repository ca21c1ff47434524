/*
 * Runs the arena button, which opens ArenaMatchBBoard from club level 6 and shows a lock icon and
 * a level message below that. OnEnable resets the red-dot and double-drop badges and lights the
 * guide highlight while guide 901 is pending and 902 is done. Update opens a GuideCommunitySpeak
 * dialog for guide 901 and shows badges from global flags. A click in the guide state first syncs
 * guide 902 before the board opens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class BtnPVP : CCButtonClickBehaviour {
    [SerializeField] private Image redImage;

    public GameObject GuideFX;

    public Animator pveAnimotor;

    public GameObject trail;

    public Image DoubleDrop;

    public GameObject suo_;

    protected override IEnumerator SyncClick() {
        if (GM.current.playerClub.level < 6) {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到6级后开放此功能"), 1.5f);
            yield break;
        }
        if (GM.current.playerClub.needGuide(901) && !GM.current.playerClub.needGuide(902)) {
            GuideNotForceWrapper s = new GuideNotForceWrapper();
            s.guideIds = "902";
            // A server error ends the click without opening the arena board.
            yield return StartCoroutine(s.sync());

            if (s.hasServerError) {
                yield break;
            }
            s.syncToMemory();
        }
        if (GuideFX != null) {
            GuideFX.SetActive(false);
        }
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "ArenaMatchBBoard";
        CMM.current.ui.showScale<ArenaMatchBBoard>();
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable() {
        DoubleDrop.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false);
        if (GM.current.playerClub.needGuide(901) && !GM.current.playerClub.needGuide(902) && GuideFX != null) {
            GuideFX.SetActive(true);
        }
        if (GM.current.playerClub.level < 6) {
            suo_.SetActive(true);
        }else {
            suo_.SetActive(false);
        }
    }

    private void Update() {
        if (GM.current.playerClub.isTianTiSaiOpen() && !GM.current.playerClub.LoadingBusy && !GM.current.playerClub.LockNoForceGuide) {
            // LockNoForceGuide is set before the dialog opens, so later frames do not open it
            // again while the flag stays set. The dialog is given a reference to this button.
            GM.current.playerClub.LockNoForceGuide = true;
            GuideCommunitySpeak bd = CMM.current.ui.show<GuideCommunitySpeak>();
            bd.loadData(new[] {901});
            bd.btnPVP = this;
        }
        // The red dot is only turned on here, and OnEnable is what hides it again.
        if (CCGlobalVariable.notifyArenaAttack) {
            redImage.gameObject.SetActive(true);
        }
        if (DoubleDrop.enabled && CCGlobalVariable.notifyDoubleArena) {
            DoubleDrop.gameObject.SetActive(true);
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
}
