/*
 * Builds head labels for the two goalkeepers, teamA's first and then teamB's, once teamA has
 * players. Each late frame it shows a keeper's label only while that keeper is within camera
 * range. Start pairs nameList_ with ballerList_ by index and adds the labels to the core manager's
 * shared nameList_. LateUpdate hides every label in the PreStart, Celebrate and None states or
 * under the listed special cameras. Otherwise it refreshes the slider and places each label above
 * its keeper's head.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PRIVORADisplayGKBallerHeadText : MonoBehaviour
{
    /// <summary>
    /// Labels indexed like ballerList_. This list is empty until Start finishes, so LateUpdate does
    /// nothing before then.
    /// </summary>
    private List<PRIVORABallerName> nameList_ = new List<PRIVORABallerName>();
    private List<PRIVORABaller> ballerList_;

    public Color color = Color.white;
    public Color opColor = Color.white;

    /// <summary>
    /// Waits frame by frame for teamA's roster, then reads each team's GKBaller. Either keeper may
    /// be null.
    /// </summary>
    IEnumerator Start()
    {
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0)
            yield return new WaitForEndOfFrame();

        var prefab = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORABallerName");
        ballerList_ = new List<PRIVORABaller>();
        ballerList_.Add(PRIVORACoreGameManager.current.teamA.GKBaller);
        ballerList_.Add(PRIVORACoreGameManager.current.teamB.GKBaller);
        for (int i = 0, imax = ballerList_.Count; i < imax; i++)
        {
            var baller = ballerList_[i];
            // A null keeper is skipped here and removed after the loop, so nameList_ and
            // ballerList_ line up by index.
            if (baller)
            {
                var trans = Instantiate(prefab);
                trans.name = baller.name;
                trans.transform.SetParent(transform, false);
                PRIVORABallerName dfcballerName = trans.GetComponentInChildren<PRIVORABallerName>();
                // Because i counts entries before nulls are removed, index 1 is always teamB's
                // keeper. That entry gets opColor and index 0 gets color, and "runasclient" swaps
                // the two.
                if (i > 0)
                {
                    if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                        dfcballerName.setNameTextColor(opColor);
                    } else {
                        dfcballerName.setNameTextColor(color);
                    }
                    } else
                {
                    if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                        dfcballerName.setNameTextColor(color);
                    } else {
                        dfcballerName.setNameTextColor(opColor);
                    }
                }

                // In "runasclient" the side flag for both the name text and the full slider is
                // compared against teamB instead of teamA.
                if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                    dfcballerName.setNameText(baller.data.name, baller.team == PRIVORACoreGameManager.current.teamA);
                    dfcballerName.setSlideValue(baller, 1f, baller.team == PRIVORACoreGameManager.current.teamA);
                } else {
                    dfcballerName.setNameText(baller.data.name, baller.team == PRIVORACoreGameManager.current.teamB);
                    dfcballerName.setSlideValue(baller, 1f, baller.team == PRIVORACoreGameManager.current.teamB);
                }

                dfcballerName.setBallerStar(baller);
                nameList_.Add(dfcballerName);
            }
        }
        ballerList_.RemoveAll(b => !b);

        PRIVORACoreGameManager.current.nameList_.AddRange(nameList_);

    }

    void LateUpdate() {
        // The camera name is read below, so a missing camera skips the frame. Unlike the outfield
        // labels, this check doesn't need lastHoldingBaller.
        if (PRIVORACoreGameManager.current.switchCameras == null) return;

        // In PreStart, Celebrate and None, every keeper label is hidden and nothing else is
        // updated.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PreStart ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Celebrate ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.None) {
            for (int i = 0, imax = nameList_.Count; i < imax; i++) {
                var headText = nameList_[i];
                if (headText.gameObject.activeSelf)
                    {
                        headText.gameObject.SetActive(false);
                    }

            }

            return;
        }

        for (int i = 0, imax = nameList_.Count; i < imax; i++)
        {
            var baller = ballerList_[i];
            var headText = nameList_[i];
            // A null entry, an inactive keeper, or any of the five listed camera names hides the
            // label.
            if (baller && baller.gameObject.activeSelf &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "F" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "3DCamera" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "PRIVORABreakthrowSkillCamera(Clone)" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "PRIVORAShootCamera(Clone)" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "PRIVORAShootGoalCenterCamera(Clone)")
            {
                {
                    // A label qualifies only if the player's scopeOfActivities marks it GK and the
                    // player is within camera range. Otherwise the label is hidden and the rest of
                    // this iteration is skipped.
                    if (baller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK && baller.isInCameraRange() )
                    {
                        // A newly qualifying label stays hidden while this keeper is being
                        // joystick-dragged or when needHideHeadText is set. Here the drag rule
                        // holds in every pvpState.
                        if (!headText.gameObject.activeSelf)
                        {
                            if (PRIVORACoreGameManager.current.isJoystickChangeOnDrag && PRIVORACoreGameManager.current.joystickChangingBaller == baller) {
                                if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                            } else {
                                if (!headText.gameObject.activeSelf && !baller.needHideHeadText)
                                    headText.gameObject.SetActive(true);
                                else if (headText.gameObject.activeSelf && baller.needHideHeadText)
                                    headText.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                        continue;
                    }

                    // Applies the same side styling as Start, using team B for "runasclient".
                    headText.setSlideValue(baller, baller.hpProgress, baller.team == (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient" ? PRIVORACoreGameManager.current.teamA : PRIVORACoreGameManager.current.teamB));
                    headText.baller = baller;

                    // The anchor point is 0.55 units above the head, converted to canvas
                    // coordinates.
                    var pos = PRIVORACoreGameManager.current.convertToCanvasPosition(
                     baller.headTranform.position + Vector3.up * 0.55f);
                    if (!baller.isInCameraRange())
                    {
                        if (pos.x > Screen.width - 40)
                        {
                            pos.x = Screen.width - 40;
                        }
                        else if (pos.x < 40)
                        {
                            pos.x = 40;
                        }

                        if (pos.z > Screen.height - 20)
                        {
                            pos.z = Screen.height - 20;
                        }
                        else if (pos.z < 20)
                        {
                            pos.z = 20;
                        }
                    }

                    var woldPos = CMM.current.ui.getWoldPosFromScreen(pos, headText.rectTrans);
                    // A move shorter than 2 world units goes only halfway, which smooths motion.
                    // Larger moves snap straight to the target.
                    if ((woldPos - headText.transform.parent.transform.position).sqrMagnitude < 4f)
                    {
                        woldPos = Vector3.Slerp(headText.transform.parent.transform.position, woldPos,
                                                0.5f);
                    }

                    // The label's parent is positioned, so the whole prefab instance moves with
                    // it.
                    headText.transform.parent.transform.position = woldPos;

                    // Visibility is checked again for labels already shown. The label is hidden if
                    // the keeper or its parent or grandparent object is inactive, during a
                    // joystick drag of that keeper, or when needHideHeadText is set.
                    if (baller.gameObject.activeSelf &&
                        baller.transform.parent.gameObject.activeSelf &&
                        baller.transform.parent.parent.gameObject.activeSelf)
                    {
                        if (PRIVORACoreGameManager.current.isJoystickChangeOnDrag && PRIVORACoreGameManager.current.joystickChangingBaller == baller) {
                            if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                        } else {
                            if (!headText.gameObject.activeSelf && !baller.needHideHeadText)
                                headText.gameObject.SetActive(true);
                            else if (headText.gameObject.activeSelf && baller.needHideHeadText)
                                headText.gameObject.SetActive(false);
                        }
                    } else
                    {
                        if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
            }
        }
    }
}
