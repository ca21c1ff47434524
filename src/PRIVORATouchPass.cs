/*
 * Turns taps on the pitch into the touch-pass selection held on the game manager. Each frame it
 * clears the selection when touch mode is off or teamA defends; otherwise, while teamA attacks and
 * the pointer is not on UI, a new touch either picks a teammate or records a pitch point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class PRIVORATouchPass : MonoBehaviour
{
    /// <summary>
    /// Once set, stays true until the pointer is seen off every UI object.
    /// </summary>
    bool isTouchUI_ = false;
    void Update()
    {
        if (PRIVORACoreGameManager.current.touchMode == false || PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentDefensingTeam)
        {
            PRIVORACoreGameManager.current.currentTouchSelectedBaller = null;
            PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition = PRIVORACoreGameManager.current.unTouchVector;
            return;
        }
        // The flag is set only when UI is under the pointer and something is selected in the event
        // system.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                isTouchUI_ = true;
            }
        }
        else
        {
            isTouchUI_ = false;
        }

        if (PRIVORACoreGameManager.current.teamA == PRIVORACoreGameManager.current.currentAttackingTeam && !isTouchUI_)
        {
            //获取3d摄像机
            Camera WorldCamera_ = PRIVORACoreGameManager.current.switchCameras.current;
            RaycastHit hit;
            // Raycasts reach only the 3DCore layer, out to 1000 units, from the active switch
            // camera.
            LayerMask layer = 1 << LayerMask.NameToLayer("3DCore");
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Physics.Raycast(WorldCamera_.ScreenPointToRay(Input.GetTouch(0).position), out hit, 1000, layer.value))
                {
                    if (hit.collider.gameObject.GetComponent<PRIVORABaller>() != null)
                    {
                        var currentTouchSelectBaller = hit.collider.gameObject.GetComponent<PRIVORABaller>();
                        if (currentTouchSelectBaller.team == PRIVORACoreGameManager.current.currentAttackingTeam)
                        {
                            // Tapping the current holder or an opposing baller changes nothing.
                            if (currentTouchSelectBaller != PRIVORACoreGameManager.current.lastHoldingBaller)
                            {
                                PRIVORACoreGameManager.current.currentTouchSelectedBaller = currentTouchSelectBaller;
                                PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition = PRIVORACoreGameManager.current.unTouchVector;
                            }

                        }

                    }
                    else
                    {
                        // A hit on anything that is not a baller stores the hit point and drops
                        // any picked baller, so only one target is kept.
                        var officialPosition = (hit.point);
                        PRIVORACoreGameManager.current.currentTouchSelectedTargetPosition = officialPosition;
                        PRIVORACoreGameManager.current.currentTouchSelectedBaller = null;
                    }
                }
            }
        }

    }
}
