/*
 * Shows a name label over the team A player that a joystick drag currently selects, and picks that
 * player. Start waits for team A's ballers and makes one label per non-null baller, carrying that
 * baller's data name. During a drag, each Update runs findOnDragNextballer, which finds the
 * nearest teammate inside a 30-degree cone around the joystick direction and publishes it on
 * CoreGameManager. Update then shows only the label whose name matches and places it over that
 * player's head. When the player is off screen, the label goes on the screen edge along the line
 * from the ball holder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class DisplayNextballerInfo : MonoBehaviour
{
    List<Baller>      ballerList_;
    /// <summary>
    /// Holds labels only for non-null ballers, so its indexes can differ from ballerList_; Update
    /// matches labels to players by name text instead.
    /// </summary>
    List<JoystickDragNextballer>   nameList_ = new List<JoystickDragNextballer>();

    /// <summary>
    /// Written by findOnDragNextballer, then reassigned by Update in the same frame.
    /// </summary>
    Baller finalBaller;
    int flagOfFinalBaller;

    IEnumerator Start()
    {
        while (CoreGameManager.current.teamA.ballers.Length == 0) yield return new WaitForEndOfFrame();

        var loadGO = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/JoystickDragNextballer");
        ballerList_ = new List<Baller>();
        ballerList_.AddRange(CoreGameManager.current.teamA.ballers);

        for (int i = 0 , length = ballerList_.Count; i < length; i++)
        {
            var baller  = ballerList_[i];
            if (baller)
            {
                var go = Instantiate(loadGO) as GameObject;
                go.name = baller.name;

                go.transform.SetParent(this.transform, false);

                var name = go.GetComponent<JoystickDragNextballer>();
                name.setNameText(baller.data.name);

                nameList_.Add(name);
            }
        } 
    }

    void Update()
    {
        if (CoreGameManager.current.switchCameras == null) return;

        if (CoreGameManager.current.matchState != MatchState.Normal)
        {
            for (int i = 0, length = nameList_.Count; i < length; i++)
            {
                var name = nameList_[i];

                if (name.gameObject.activeSelf)
                {
                    name.gameObject.SetActive(false);
                }
            }
            return;
        }



        if (CoreGameManager.current.isJoystickOnDrag || CoreGameManager.current.isJoystickChangeOnDrag)
        {
            // Unity runs a coroutine body at once up to its first yield, and this one yields only
            // while team A has no ballers, so the selection is normally updated before the lines
            // below read it.
            StartCoroutine(findOnDragNextballer());

            // During an attack drag every label is hidden; during a change drag the label follows
            // joystickChangingBaller, which the coroutine has just set when team A defends.
            if (CoreGameManager.current.isJoystickOnDrag)
            {
                finalBaller = null;
            }
            else if (CoreGameManager.current.isJoystickChangeOnDrag)
            {
                finalBaller = CoreGameManager.current.joystickChangingBaller;
            }
            else
            {
                finalBaller = null;
            }


            for (int i = 0, length = nameList_.Count; i < length; i++)
            {
                var name = nameList_[i];

                // Matching is by data name, so every label sharing finalBaller's name is shown and
                // flagOfFinalBaller ends on the last of them.
                if (name != null && finalBaller != null && name.getName() != finalBaller.data.name)
                {
                    name.gameObject.SetActive(false);
                }
                else if (finalBaller == null)
                {
                    name.gameObject.SetActive(false);
                }
                else
                {
                    flagOfFinalBaller = i;
                    name.gameObject.SetActive(true);
                }
            }
            
            if (finalBaller != null)
            {
                var headPos = CoreGameManager.current.convertToCanvasPosition(finalBaller.headTranform.position + Vector3.up * 0.45f);

                var lastPos     = CoreGameManager.current.convertToCanvasPosition(CoreGameManager.current.lastHoldingBaller.transform.position);
                var finalBallerPos = CoreGameManager.current.convertToCanvasPosition(finalBaller.transform.position);
                // An off-canvas player gets its label on the screen edge instead, where the line
                // from the ball holder toward the player crosses a border inset by 20 pixels.
                if(finalBallerPos.x < 0 || finalBallerPos.x > Screen.width || finalBallerPos.y < 0 || finalBallerPos.y > Screen.height)
                {
                    lastPos.z = 0;
                    finalBallerPos.z = 0;
                    Vector3 targetDirection = finalBallerPos - lastPos;
                    Vector3 standVector = new Vector3(1, 0, 0);
                    Vector3 vectorLeftUp = new Vector3(0, Screen.height, 0) - lastPos;
                    Vector3 vectorLeftDown = Vector3.zero - lastPos;
                    Vector3 vectorRightDown = new Vector3(Screen.width, 0, 0) - lastPos;
                    Vector3 vectorRightUp = new Vector3(Screen.width, Screen.height, 0) - lastPos;

                    // Signed angle from +x, negative when the target is below. It is
                    // compared with the angles toward the screen corners to choose which edge the
                    // line leaves through.
                    float targetAngle = Vector3.Angle(standVector, targetDirection);
                    if (targetDirection.y < 0)
                        targetAngle = -targetAngle;

                    // The corner angles split directions into four sectors: left beyond the two
                    // left corners, down between lower-left and lower-right, right between
                    // lower-right and upper-right, and top otherwise.
                    float angle_LeftUP = Vector3.Angle(vectorLeftUp, standVector);
                    float angle_LeftDown = -Vector3.Angle(vectorLeftDown, standVector);
                    float angle_RightDown = -Vector3.Angle(vectorRightDown, standVector);
                    float angle_RightUp = Vector3.Angle(vectorRightUp, standVector);

                    Vector3 linePos = Vector3.zero;
                    if (targetAngle > angle_LeftUP || targetAngle < angle_LeftDown) //left
                    {
                        linePos.x = 20;
                        linePos.y = (linePos.x - lastPos.x) / (finalBallerPos.x - lastPos.x) * (finalBallerPos.y - lastPos.y) + lastPos.y;
                    }
                    else if (targetAngle >= angle_LeftDown && targetAngle < angle_RightDown) //down
                    {
                        linePos.y = 20;
                        linePos.x = (linePos.y - lastPos.y) / (finalBallerPos.y - lastPos.y) * (finalBallerPos.x - lastPos.x) + lastPos.x;
                    }
                    else if (targetAngle >= angle_RightDown && targetAngle < angle_RightUp) //right
                    {
                        // Example: on a 1000 by 500 screen with the holder at (500, 250) and the
                        // player at (1500, 250), targetAngle is 0, which lies between about -26.6
                        // and 26.6, so this branch gives (980, 250).
                        linePos.x = Screen.width - 20;
                        linePos.y = (linePos.x - lastPos.x) / (finalBallerPos.x - lastPos.x) * (finalBallerPos.y - lastPos.y) + lastPos.y;
                    }
                    else
                    {
                        linePos.y = Screen.height - 20;
                        linePos.x = (linePos.y - lastPos.y) / (finalBallerPos.y - lastPos.y) * (finalBallerPos.x - lastPos.x) + lastPos.x;
                    }
                    headPos = linePos;
                }

                var finalValue = CMM.current.ui.getWoldPosFromScreen(headPos, nameList_[flagOfFinalBaller].rectTrans);

                // Moves shorter than 2 world units are halved each frame for smoothing; longer
                // moves snap.
                if ((finalValue - nameList_[flagOfFinalBaller].transform.position).sqrMagnitude < 4)
                {
                    finalValue = Vector3.Slerp(nameList_[flagOfFinalBaller].transform.position, finalValue, .5f);
                }


                nameList_[flagOfFinalBaller].transform.position = finalValue;
            }
        }else
        {
            for (int i = 0 , length = nameList_.Count; i < length; i++)
            {
                nameList_[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the foot of the perpendicular from B onto the line through A along ADir. Example: A
    /// at the origin, ADir (2, 0, 0) and B (3, 4, 0) give dir 6 / 4 = 1.5 and C at (3, 0, 0). A
    /// zero ADir divides by zero.
    /// </summary>
    protected Vector3 getCrossPoint(Vector3 A , Vector3 ADir , Vector3 B)
    {
        Vector3 BP = ADir;
        Vector3 AB = B - A;
        float dir = Vector3.Dot(BP, AB);
        float dis = Vector3.Dot(BP, BP);
        dir = dir / dis;
        Vector3 C = A + dir * BP;
        return C;
    }

    IEnumerator findOnDragNextballer()
    {
        while (CoreGameManager.current.teamA.ballers.Length == 0) yield return new WaitForEndOfFrame();

        List<Baller>  list = new List<Baller>();
        list.AddRange(CoreGameManager.current.teamA.ballers);

        // The move joystick values apply when team A attacks; when team A defends, the change
        // joystick values replace them.
        Vector3 value = new Vector3(CoreGameManager.current.useForJoystickValueX, CoreGameManager.current.useForJoystickValueY, 0);

        //defensive here
        if (CoreGameManager.current.teamA == CoreGameManager.current.currentDefensingTeam)
        {
            value = new Vector3(CoreGameManager.current.useForJoystickChangeValueX, CoreGameManager.current.useForJoystickChangeValueY, 0);
        }

        var arr = new List<BallerInArea>();
        var arrMore = new List<BallerInArea>();

        for (int i = 0, length = list.Count; i < length; i++)
        {
            // The ball holder itself is skipped, and with no holder no candidate is collected, so
            // finalBaller ends up null.
            if (CoreGameManager.current.lastHoldingBaller != list[i] && CoreGameManager.current.lastHoldingBaller != null)
            {
                var pos = CoreGameManager.current.switchCameras.current.WorldToScreenPoint(list[i].transform.position);
                // With camera "F", a point behind the camera has negative z, and negating the
                // whole vector flips it to the mirrored side of the screen before z is dropped.
                if (pos.z < 0 && CoreGameManager.current.switchCameras.current.name == "F")
                {
                    pos *= -1;
                }
                pos.z = 0;
                var lastPosBaller = CoreGameManager.current.switchCameras.current.WorldToScreenPoint(CoreGameManager.current.lastHoldingBaller.transform.position);
                lastPosBaller.z = 0;

                var posBaller = pos - lastPosBaller;
                posBaller.z = 0;
                

                // Vector3.Angle is unsigned, so the cone spans 30 degrees on either side of the
                // joystick. Example: joystick (1, 0) and a screen offset of (100, 50) give about
                // 26.6 degrees and qualify.
                float angle = Vector3.Angle(value, posBaller);
                if (angle <= 30)
                {
                    var data = new BallerInArea();
                    data.baller = list[i];
                    data.angle = angle;
                    data.distance = Vector3.Distance(CoreGameManager.current.lastHoldingBaller.transform.position, list[i].transform.position);

                    arr.Add(data);
                }

                if (angle > 30 && angle <= 45)
                {
                    var data = new BallerInArea();
                    data.baller = list[i];
                    data.angle = angle;
                    data.distance = Vector3.Distance(CoreGameManager.current.lastHoldingBaller.transform.position, list[i].transform.position);

                    arrMore.Add(data);
                }
            }
        }
        BallerInArea[] data1 = arr.ToArray();
        BallerInArea[] data2 = arrMore.ToArray();

        // The cone candidate nearest in world distance wins, but only if it is strictly closer
        // than the holder's currentMaxPasserDistance; otherwise no one is selected.
        var arr2setting = data1.OrderBy((a) => { return a.distance; }).ToArray();

        if (arr2setting.Length > 0 && CoreGameManager.current.lastHoldingBaller.realData.currentMaxPasserDistance > arr2setting[0].distance)
        {
            finalBaller = arr2setting[0].baller;
        }
        else
        {
            finalBaller = null;
        }

        // The result goes to joystickReceivingBaller when team A attacks, or to
        // joystickChangingBaller when it defends, and the other field is cleared; if neither state
        // matches, both keep their values.
        if(CoreGameManager.current.teamA == CoreGameManager.current.currentAttackingTeam)
        {
            CoreGameManager.current.joystickReceivingBaller = finalBaller;
            CoreGameManager.current.joystickChangingBaller  = null;
        }else if(CoreGameManager.current.teamA == CoreGameManager.current.currentDefensingTeam)
        {
            CoreGameManager.current.joystickChangingBaller = finalBaller;
            CoreGameManager.current.joystickReceivingBaller = null;
        }
    }
}
