/*
 * Button that, when clicked, sets the match time scale to 0 and opens the positioning settings
 * panel from Prefabs/UI/CoreGame/.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPositioningSetBtn : PRIVORAButtonClickBehaviour {

    protected override void Awake()
    {
        base.Awake();
    }

    protected override IEnumerator SyncClick()
    {
		PRIVORACoreGameManager.current.setTimeScale (0);
		CMM.current.ui.show<PRIVORAPositionningSysSet>("Prefabs/UI/CoreGame/");
		yield return new WaitForEndOfFrame();
    }
}
