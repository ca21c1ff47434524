/*
 * Switches function weak guidance from its toggle and stores 0 for on or 1 for off. It then fires
 * the checkFunctionWeakGuidance event. If guide 1402 is not passed and softGuideLevel is false, it
 * also clears uiStay's children and syncs a list of guide ids to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAToggleSelectShowFunctionWeakGuidance : PRIVORAToggleSelectBase {

    protected override void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed)
        {
            if (changed) {
                DFCGM.current.showFunctionWeakGuidance = true;
                qualitySetData.isFunctionWeakGuidance = 0;        
            } else {
                DFCGM.current.showFunctionWeakGuidance = false;
                qualitySetData.isFunctionWeakGuidance = 1;
            }

            // The event fires in both directions, after the flag has been stored.
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners ("checkFunctionWeakGuidance");

            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(1402) && !DFCGM.current.PRIVORAPlayerClub.softGuideLevel) {
                UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
                StartCoroutine(updateToServer("1400,1401,1402"));
            }
        }

    /// <summary>
    /// Syncs the ids through PRIVORAGuideNotForceWrapper and copies the result into memory only
    /// when the server reports no error.
    /// </summary>
    IEnumerator updateToServer(string ids) {

			PRIVORAGuideNotForceWrapper readCountSync = new PRIVORAGuideNotForceWrapper ();
			readCountSync.guideIds = ids;

			yield return StartCoroutine (readCountSync.sync ());

			if (readCountSync.hasServerError) {
				yield break; // 失敗就保持原狀
			}

			readCountSync.syncToMemory ();

			yield return new WaitForEndOfFrame ();
        }
}
