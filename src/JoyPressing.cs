/*
 * A press while team A defends in guide mode can close a guide step. If team B attacks, guide 110
 * is still needed and 111 is not, it closes guide 111, releases the guide lock and restores the
 * time scale. Exit and release do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyPressing : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    Baller lastSkillBaller_;

    //************************************************************************* interface
    public void OnPointerDown(PointerEventData eventData) {
        if (CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamA && CoreGameManager.current.guideState) {
            if (GM.current.playerClub.needGuide(110) && !GM.current.playerClub.needGuide(111) && CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamB) {
                GM.current.playerClub.closeGuide(111);
                CoreGameManager.current.guideLock=false;
                CoreGameManager.current.resetTimeScale();
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
    }

    public void OnPointerUp(PointerEventData eventData) {
    }
}
