/*
 * Shows a lock icon below club level 3 and, on click, opens RankBoard for level 3 and up.
 */
using System.Collections;
using UnityEngine;

public class BtnRankBoard : CCButtonClickBehaviour {
    [SerializeField]
    protected GameObject suo_;

    void OnEnable()
    {
        if (GM.current.playerClub.level < 3)
        {
            suo_.SetActive(true);
        }
        else {
            suo_.SetActive(false);
        }
    }

    protected override IEnumerator SyncClick() {
        // While needGuide(204) is false, a click does nothing at all. Only when it is true is the
        // level checked and the board opened with a click sound.
        if (GM.current.playerClub.needGuide(204)) {
            if (GM.current.playerClub.level < 3) {
                CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到3级后开放此功能"), 1.5f);
                yield break;
            }
            GM.current.resetLastShowBoard();
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.showScale<RankBoard>();
            yield return new WaitForEndOfFrame();
        }
    }
}
