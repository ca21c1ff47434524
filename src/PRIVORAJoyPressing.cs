/*
 * On pointer down during the tutorial, when team A defends and team B attacks with guide 110
 * passed but 111 not, closes guide 111, releases guideLock and restores the time scale. Pointer
 * exit and up do nothing.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class PRIVORAJoyPressing : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
	PRIVORABaller lastSkillBaller_;

	public void OnPointerDown(PointerEventData eventData) {
		if (PRIVORACoreGameManager.current.currentDefensingTeam == PRIVORACoreGameManager.current.teamA) {
			if (PRIVORACoreGameManager.current.guideState && DFCGM.current.PRIVORAPlayerClub.passGuide(110) && !DFCGM.current.PRIVORAPlayerClub.passGuide(111)) {
				if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB) {
					DFCGM.current.PRIVORAPlayerClub.closeGuide(111);

					PRIVORACoreGameManager.current.guideLock = false;

					PRIVORACoreGameManager.current.resetTimeScale();
				}
			}
		}
	}

	public void OnPointerExit(PointerEventData eventData) {

	}

	public void OnPointerUp(PointerEventData eventData) {

	}
}
