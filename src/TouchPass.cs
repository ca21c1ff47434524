/*
 * Reads touches each frame and turns them into pass targets stored on CoreGameManager. When touch
 * mode is off or teamA is defending, any selection is cleared. While teamA attacks and no selected
 * UI was touched, a new first touch is raycast against the 3DCore layer. Hitting a teammate other
 * than the last holder selects that baller; an opponent is ignored, and any other hit records its
 * point as the target.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class TouchPass : MonoBehaviour
{
    bool isTouchUI_ = false;
    void Update()
    {

        if ((CoreGameManager.current.touchMode == false) || CoreGameManager.current.teamA == CoreGameManager.current.currentDefensingTeam)
        {
            CoreGameManager.current.currentTouchSelectedBaller = null;
            CoreGameManager.current.currentTouchSelectedTargetPosition = CoreGameManager.current.unTouchVector;
            return;
        }

        // isTouchUI_ is set only when the pointer is over UI with a selected object and cleared
        // when the pointer is off UI; otherwise it keeps its last value.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null)
            {
                isTouchUI_ = true;
            }


        }
        else
        {
            isTouchUI_ = false;
        }
        if (CoreGameManager.current.teamA == CoreGameManager.current.currentAttackingTeam && isTouchUI_ == false)
        {
            Camera WorldCamera_ = CoreGameManager.current.switchCameras.current;
            RaycastHit hit;
            // Raycasts of up to 1000 units reach only colliders on the 3DCore layer.
            LayerMask layerMask = 1 << LayerMask.NameToLayer("3DCore");

            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Physics.Raycast(WorldCamera_.ScreenPointToRay(Input.GetTouch(0).position), out hit, 1000, layerMask.value))
                {
                    if (hit.collider.gameObject.GetComponent<Baller>() != null)
                    {
                        Baller baller = hit.collider.gameObject.GetComponent<Baller>();
                        //选中的
                        if (baller.team == CoreGameManager.current.currentAttackingTeam)
                        {
                            // Touching the last holder changes nothing, so the current selection
                            // stays.
                            if (baller == CoreGameManager.current.lastHoldingBaller)
                            {
                                return;
                            }
                            CoreGameManager.current.currentTouchSelectedBaller = baller;
                            CoreGameManager.current.currentTouchSelectedTargetPosition = CoreGameManager.current.unTouchVector;
                            return;
                        }
                        else
                            if (baller.team == CoreGameManager.current.currentDefensingTeam)
                        {
                            return;
                        }
                    }
                    else
                    {
                        //地面
                        Vector3 groundPosition = hit.point;
                        CoreGameManager.current.currentTouchSelectedTargetPosition = groundPosition;
                        CoreGameManager.current.currentTouchSelectedBaller = null;
                    }


                }
            }

        }
    }
}
