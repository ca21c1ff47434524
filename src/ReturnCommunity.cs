/*
 * Shows the exit-match button and, on click, opens the exit warning board unless the young-cup
 * guided auto match is running. Update hides the button while pvpState holds any non-empty value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReturnCommunity : CCButtonClickBehaviour {
    private void Start() {
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8f, transform.localPosition.z);
        gameObject.SetActive(true);
    	}
    protected override IEnumerator SyncClick() {
        // Exit is blocked on young cup 1 once guide step 20201 is done, and yield break ends the
        // click without opening the board.
        if (CoreGameManager.currentMatchType == MatchType.YoungCup
			&& GM.current.playerClub.cupYoung == 1 && !GM.current.playerClub.needGuide(20201)) {
            CMM.current.ui.showSingletonMessage(l.localize("正在引导自动比赛，比赛前无法退出"), 1.5f);
            yield break;
        }
        CMM.current.ui.show<ExitGameWarningBoard>();
    }
    private void Update() {
        if(GM.current.playerClub.pvpState != ""){
            if(gameObject.activeSelf)
                gameObject.SetActive(false);
            return;
        }
        else if(!gameObject.activeSelf)
            gameObject.SetActive(true);
    }
}
