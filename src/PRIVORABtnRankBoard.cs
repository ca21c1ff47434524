/*
 * A button that plays the click sound, opens the rank board scaled in from its prefab folder and
 * then waits for the end of the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABtnRankBoard : PRIVORAButtonClickBehaviour
{
        [SerializeField] protected GameObject suo_;

        protected override IEnumerator SyncClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/");
                yield return new WaitForEndOfFrame();
	}
}
