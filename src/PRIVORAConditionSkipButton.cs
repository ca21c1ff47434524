/*
 * Skip button: if a guide is pending it closes guide 20503 and resets the time scale; in
 * FetterGuide matches it stops there. Otherwise it sends skipTimeOut to the game manager and hides
 * itself, and Update also hides it once the match is in Timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAConditionSkipButton : PRIVORAButtonClickBehaviour
{
	bool isExeGuide = false;
	protected override IEnumerator SyncClick()
	{
		if(isExeGuide) 
		{
			isExeGuide = false;
			DFCGM.current.PRIVORAPlayerClub.closeGuide(20503);
			PRIVORACoreGameManager.current.resetTimeScale();
		}

		if(DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide) {
			yield break;
		}

		PRIVORACoreGameManager.current.SendMessage("skipTimeOut");
		this.gameObject.SetActive(false);

		// Wait for skipping.
		yield return new WaitForEndOfFrame();
	}

	void Start()
	{
	}

	void Update()
	{
		if(PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Timeout && this.gameObject.activeSelf) {
			this.gameObject.SetActive(false);
		}
	}
}
