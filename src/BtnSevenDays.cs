/*
 * Hides the seven-day button once sevenDayReward holds seven entries. Otherwise a click opens
 * SevenDaysBoard from club level 3, and a red dot appears when notified.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BtnSevenDays : CCButtonClickBehaviour {
    [SerializeField] private Image redImage;

    private void Start() {
        if (GM.current.playerClub != null) {
            // The same check runs in OnEnable, so the button also disappears when it is re-enabled
            // after the seventh entry arrives.
            if (GM.current.playerClub.sevenDayReward.Length == 7) {
                gameObject.SetActive(false);
            }
        }
    }

    protected override IEnumerator SyncClick() {
        if (GM.current.playerClub.level < 3) {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到3级后开放此功能"), 1.5f);
            yield break;
        }
        CMM.current.ui.show<SevenDaysBoard>();
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable() {
        if (GM.current.playerClub != null) {
            if (GM.current.playerClub.sevenDayReward.Length == 7) {
                gameObject.SetActive(false);
            }
        }
        redImage.gameObject.SetActive(false);
    }

    private void Update() {
        // Clears the global flag after showing the red dot, so each notification is consumed once.
        // OnEnable hides the dot again.
        if (CCGlobalVariable.notifyDayReward) {
            redImage.gameObject.SetActive(true);
            CCGlobalVariable.notifyDayReward = false;
        }
    }
}
