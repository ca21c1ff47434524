/*
 * Referee controller. It adds the referee's AI components, sorts them and applies the referee
 * model. On each physics step, unless the club's pvpState is runasclient, it enables colliders
 * only while the referee is in camera range and advances its move-to.
 */
using UnityEngine;

public class PRIVORARefereeBallerController : PRIVORABallerController {
    protected override void creatAIs()
    {
        var gameCutSceneAiList = new System.Collections.Generic.List<DFCAI<PRIVORABaller>>();
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORARefereeBallerAI>());
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORARefereeGoalAI>());
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORARefereeInGoalAreaAI>());
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORAFoulAI>());
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORABallerAppearanceAI>());
        gameCutSceneAiList.Add(gameObject.AddComponent<PRIVORARefereeGoalAndCornerAI>());
        aiArray = gameCutSceneAiList.ToArray();
        // Sorting after the adds makes aiArray's order come from the comparer rather than the
        // order of the Add calls.
        System.Array.Sort(aiArray, new DFCAIOrderComparer<PRIVORABaller>());

        string kitId = "_GameResources/Characters/head/01";
        DFCGM.current.changeModelReferee(gameObject, kitId);
    }

    void FixedUpdate(){
		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient") {
			return;
		}

		if (baller.isInCameraRange()) {
			baller.setColliderEnabledByCamera (true);
		} else {
			baller.setColliderEnabledByCamera (false);
		}

		baller.TickMoveTo ();
	}
}
