/*
 * Builds name labels for the two goalkeepers and positions them above their heads every frame.
 * Start adds teamA.GKBaller and then teamB.GKBaller, skips nulls, and colors and titles each
 * label, swapping sides when pvpState is "runasclient". LateUpdate hides every label in PreStart,
 * Celebrate or an unset match state, and under five listed cameras. A label is shown only while
 * its player's scopeOfActivities position is GK and the player is in camera range. It is then
 * moved from head screen coordinates, as in DisplayBallerHeadText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisplayGKBallerHeadText : MonoBehaviour
{
    /// <summary>
    /// Labels kept in the same order as ballerList_ after nulls are removed; LateUpdate pairs the
    /// two by index.
    /// </summary>
    private List<BallerName> nameList_ = new List<BallerName>();
    private List<Baller> ballerList_;
    public Color color = Color.white;
    public Color opColor = Color.white;

    private IEnumerator Start()
    {
        // Only team A's player count is awaited; the team B goalkeeper is read in the same frame.
        while (CoreGameManager.current.teamA.ballers.Length == 0) { yield return new WaitForEndOfFrame(); }
        GameObject nameObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/BallerName");


        ballerList_ = new List<Baller>();
        ballerList_.Add(CoreGameManager.current.teamA.GKBaller);
        ballerList_.Add(CoreGameManager.current.teamB.GKBaller);
        for (int i = 0, max = ballerList_.Count; i < max; ++i)
        {

            Baller baller = ballerList_[i];

            if (baller)
            {
                GameObject nameObjIns = Object.Instantiate(nameObj);
                nameObjIns.name = baller.name;
                nameObjIns.transform.SetParent(transform, false);
                BallerName name = nameObjIns.GetComponentInChildren<BallerName>();

                // Index 1 is team B's goalkeeper, so it gets opColor, or color when the sides are
                // swapped in "runasclient".
                if (i > 0)
                {
                    if (GM.current.playerClub.pvpState != "runasclient")
                    {
                        name.setNameTextColor(opColor);
                    }
                    else
                    {
                        name.setNameTextColor(color);
                    }

                }
                else
                {
                    if (GM.current.playerClub.pvpState != "runasclient")
                    {
                        name.setNameTextColor(color);
                    }
                    else
                    {
                        name.setNameTextColor(opColor);
                    }

                }
                // In "runasclient", the flag passed to setNameText and setSlideValue tests for
                // team B instead of team A.
                if (GM.current.playerClub.pvpState != "runasclient")
                {
                    name.setNameText(baller.data.name, baller.team == CoreGameManager.current.teamA);
                    name.setSlideValue(1, baller.team == CoreGameManager.current.teamA);
                }
                else
                {
                    name.setNameText(baller.data.name, baller.team == CoreGameManager.current.teamB);
                    name.setSlideValue(1, baller.team == CoreGameManager.current.teamB);
                }
                name.setBallerStar(baller);
                nameList_.Add(name);

            }
        }
        // Removing nulls keeps ballerList_ aligned with nameList_, which only received labels for
        // non-null goalkeepers.
        ballerList_.RemoveAll(b => !b);
        CoreGameManager.current.nameList_.AddRange(nameList_);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!CoreGameManager.current.switchCameras) return;

        // default(MatchState) is the enum's zero value, so a state that has not been set also
        // hides the labels.
        if (CoreGameManager.current.matchState == MatchState.PreStart || CoreGameManager.current.matchState == MatchState.Celebrate || CoreGameManager.current.matchState == default(MatchState))
        {
            for (int i = 0, max = nameList_.Count; i < max; ++i)
            {
                BallerName name = nameList_[i];
                if (name.gameObject.activeSelf)
                {
                    name.gameObject.SetActive(false);
                }
            }
            return;
        }
        for (int i = 0, max = nameList_.Count; i < max; ++i)
        {
            Baller baller = ballerList_[i];
            BallerName name = nameList_[i];

            // Unlike the field-player labels, goalkeeper labels are hidden entirely under the
            // three close-up cameras as well as "F" and "3DCamera".
            if (baller != null && baller.gameObject.activeSelf &&
                CoreGameManager.current.switchCameras.current.name != "F" &&
                CoreGameManager.current.switchCameras.current.name != "3DCamera" &&
                CoreGameManager.current.switchCameras.current.name != "BreakthrowSkillCamera(Clone)" && CoreGameManager.current.switchCameras.current.name != "ShootCamera(Clone)" && CoreGameManager.current.switchCameras.current.name != "ShootGoalCenterCamera(Clone)")
            {
                // Labels turn on only for a player whose scopeOfActivities is GK and who is inside
                // the camera range; everyone else is hidden and skipped.
                if (baller.scopeOfActivities.cardPosition == CardPostion.GK && baller.isInCameraRange())
                {
                    if (!name.gameObject.activeSelf)
                    {
                        //滑动摇杆结束换边时判断该球员是否仍需显示头顶文本
                        if (CoreGameManager.current.isJoystickChangeOnDrag && CoreGameManager.current.joystickChangingBaller == baller)
                        {
                            if (name.gameObject.activeSelf)
                            {
                                name.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (!name.gameObject.activeSelf && !baller.needHideHeadText)
                            {
                                name.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (name.gameObject.activeSelf && baller.needHideHeadText)
                                {
                                    name.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (name.gameObject.activeSelf)
                    {
                        name.gameObject.SetActive(false);
                    }
                    continue;
                }
                // As in the name setup, team B is treated as local for "runasclient".
                name.setSlideValue(baller.hpProgress, baller.team == (GM.current.playerClub.pvpState != "runasclient" ? CoreGameManager.current.teamA : CoreGameManager.current.teamB));
                name.baller = baller;
                // The anchor sits 0.55 units above the head; the clamp keeps x 40 pixels and z 20
                // pixels inside the screen edges.
                Vector3 headPos = CoreGameManager.current.convertToCanvasPosition(baller.headTranform.position + Vector3.up * 0.55f);

                if (baller.isInCameraRange() == false)
                {
                    // x 
                    if (headPos.x > Screen.width - 40)
                    {
                        headPos.x = Screen.width - 40f;
                    }
                    else if (headPos.x < 40)
                    {
                        headPos.x = 40;
                    }

                    // y
                    if (headPos.z > Screen.height - 20)
                    {
                        headPos.z = Screen.height - 20;
                    }
                    else if (headPos.z < 20)
                    {
                        headPos.z = 20;
                    }
                }
                Vector3 pos = CMM.current.ui.getWoldPosFromScreen(headPos, name.rectTrans);
                // Within 2 units (squared distance below 4), the label moves halfway toward the
                // target; farther targets are jumped to directly.
                if ((pos - name.transform.parent.transform.position).sqrMagnitude < 4)
                {
                    pos = Vector3.Slerp(name.transform.parent.transform.position, pos, .5f);
                }
                name.transform.parent.transform.position = pos;

                // The label stays on only while the player and its parent and grandparent objects
                // are active.
                if (baller.gameObject.activeSelf && baller.transform.parent.gameObject.activeSelf && baller.transform.parent.parent.gameObject.activeSelf)
                {
                    //滑动摇杆结束换边时判断该球员是否仍需显示头顶文本
                    if (CoreGameManager.current.isJoystickChangeOnDrag && CoreGameManager.current.joystickChangingBaller == baller)
                    {
                        if (name.gameObject.activeSelf)
                        {
                            name.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (!name.gameObject.activeSelf && !baller.needHideHeadText)
                        {
                            name.gameObject.SetActive(true);
                        }
                        else
                        {
                            if (name.gameObject.activeSelf && baller.needHideHeadText)
                            {
                                name.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    if (name.gameObject.activeSelf)
                    {
                        name.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                if (name.gameObject.activeSelf)
                {
                    name.gameObject.SetActive(false);
                }
            }
        }
    }
}
