/*
 * Creates a name and health label for every non-null player on both teams once the rosters exist,
 * then each late frame decides which labels are visible and pins them above the players' heads in
 * UI space. Start builds nameList_ in the same order as ballerList_ and also appends the labels to
 * the core manager's shared nameList_. LateUpdate first handles set pieces through notNormalGame.
 * It then runs a general pass that picks labels by camera, ball holder, defender and goalkeeper
 * role, refreshes their slider and status checks, and moves them. Both methods rely on the two
 * lists being paired by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PRIVORADisplayBallerHeadText : MonoBehaviour {
    /// <summary>
    /// Players from teamA followed by teamB. After Start finishes it holds only non-null entries,
    /// in the same order as nameList_.
    /// </summary>
    private List<PRIVORABaller> ballerList_;

    public PRIVORABallerName ballername_A;
    public PRIVORABallerName ballername_B;
    /// <summary>
    /// Label components created in Start. This list is empty until Start completes, so LateUpdate's
    /// loops run zero times before then.
    /// </summary>
    private List<PRIVORABallerName> nameList_ = new List<PRIVORABallerName>();

    /// <summary>
    /// Start gives color and opColor to opposite sides and swaps them when pvpState is
    /// "runasclient". Both fields are public, so they can be set per instance in the inspector.
    /// </summary>
    public Color color = Color.white;
    public Color opColor = Color.white;

    /// <summary>
    /// Coroutine that checks once per end of frame until teamA has players, then builds the labels.
    /// teamB is read in that same frame without a wait of its own.
    /// </summary>
    private System.Collections.IEnumerator Start() {
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0) yield return new WaitForEndOfFrame();

        var prefab = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORABallerName");
        ballerList_ = new List<PRIVORABaller>();
        ballerList_.AddRange(PRIVORACoreGameManager.current.teamA.ballers);
        ballerList_.AddRange(PRIVORACoreGameManager.current.teamB.ballers);
        // ballerList_ may hold null entries; those are skipped here and removed after the loop,
        // so nameList_ and ballerList_ line up by index.
        for (int i = 0, imax = ballerList_.Count; i < imax; i++) {
            var baller = ballerList_[i];
            if (baller) {
                var trans = Instantiate(prefab);
                trans.name = baller.name;
                trans.transform.SetParent(transform, false);
                PRIVORABallerName dfcballerName = trans.GetComponentInChildren<PRIVORABallerName>();
                // i counts positions in the combined list with nulls included, so if teamA
                // contributes eleven entries, index 11 is the first teamB player. Entries above
                // index 10 get opColor and the rest get color. "runasclient" swaps the two.
                if (i > 10) {
                    if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                        dfcballerName.setNameTextColor(opColor);
                    } else {
                        dfcballerName.setNameTextColor(color);
                    }
                } else {
                    if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                        dfcballerName.setNameTextColor(color);
                    } else {
                        dfcballerName.setNameTextColor(opColor);
                    }
                }

                // The second argument is true for teamA players and tells the label which side it
                // belongs to. The slider starts full at 1.
                dfcballerName.setNameText(baller.data.name, baller.team == PRIVORACoreGameManager.current.teamA);
                dfcballerName.setSlideValue(baller, 1f, baller.team == PRIVORACoreGameManager.current.teamA);
                dfcballerName.setBallerStar(baller);
                dfcballerName.setStateBuff();
                dfcballerName.setSkillCD();
                nameList_.Add(dfcballerName);
            }
        }
        ballerList_.RemoveAll(b => !b);

        // Exposes these labels through the core manager's list as well as keeping them here.
        PRIVORACoreGameManager.current.nameList_.AddRange(nameList_);
    }

    private void LateUpdate() {
        // The camera name and lastHoldingBaller.theOtherTeam are both read below, so the whole
        // frame is skipped until both exist.
        if (PRIVORACoreGameManager.current.switchCameras == null || PRIVORACoreGameManager.current.lastHoldingBaller == null) return;

        // Set-piece pass. Corner takers stay shown during CornerKick and CornerKickNext, throw-in
        // takers stay shown during LineHandBall, and every other label is hidden. The general pass
        // below still runs afterwards in the same frame.
        if (PRIVORACoreGameManager.current.notNormalGame()) {
            for (int i = 0, imax = nameList_.Count; i < imax; i++) {
                var headText = nameList_[i];
                // Relies on nameList_[i] matching ballerList_[i].
                var baller = ballerList_[i];
                if (baller == baller.team.rightCornerBaller || baller == baller.team.leftCornerBaller) {
                    if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick ||
                        PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKickNext) {
                        // A label that is already visible skips SetActive, so no redundant
                        // activation call is made.
                        if (headText.gameObject.activeSelf) continue;
                        headText.gameObject.SetActive(true);
                        continue;
                    }
                }

                if (baller == baller.team.leftLineThrowBaller || baller == baller.team.rightLineThrowBaller) {
                    if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall) {
                        if (headText.gameObject.activeSelf) continue;
                        headText.gameObject.SetActive(true);
                        continue;
                    }
                }

                if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
            }
        }

        // General pass. A null entry, an inactive player, or a camera named "F" or "3DCamera"
        // hides the label.
        for (int i = 0, imax = nameList_.Count; i < imax; i++) {
            var baller = ballerList_[i];
            var headText = nameList_[i];
            if (baller && baller.gameObject.activeSelf &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "F" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "3DCamera") {
                var haveToShow = false;
                // Under the breakthrough and shoot cameras, only the last ball holder's label
                // qualifies.
                if (PRIVORACoreGameManager.current.switchCameras.current.name ==
                    "PRIVORABreakthrowSkillCamera(Clone)" ||
                    PRIVORACoreGameManager.current.switchCameras.current.name == "PRIVORAShootCamera(Clone)" ||
                    PRIVORACoreGameManager.current.switchCameras.current.name ==
                    "PRIVORAShootGoalCenterCamera(Clone)") {
                    if (baller == PRIVORACoreGameManager.current.lastHoldingBaller)
                        haveToShow = true;
                } else {
                    // Otherwise a label qualifies for the last ball holder and for the chasing
                    // defender when defenseChasingBaller is set. When defenseChasingBaller is
                    // null, it qualifies instead for the lastDefinder of the team opposing the
                    // ball holder.
                    if (baller == PRIVORACoreGameManager.current.lastHoldingBaller ||
                        (PRIVORACoreGameManager.current.defenseChasingBaller == null &&
                         baller.team == PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam &&
                         baller == baller.team.lastDefinder) ||
                        (PRIVORACoreGameManager.current.defenseChasingBaller != null &&
                         baller == PRIVORACoreGameManager.current.defenseChasingBaller)) {
                        haveToShow = true;
                    }

                    // A player whose formation position is GK qualifies under every camera except
                    // the three shoot cameras.
                    if (baller.formationPosInfo.cardPosition == PRIVORACardPostion.GK) {
                        haveToShow = true;
                    }
                }

                if (haveToShow) {
                    // Only labels that are currently hidden are switched on here. The label stays
                    // hidden if this player is being dragged by the joystick (except in
                    // "runasclient") or if needHideHeadText is set.
                    if (!headText.gameObject.activeSelf) {
                        if (PRIVORACoreGameManager.current.isJoystickChangeOnDrag &&
                            PRIVORACoreGameManager.current.joystickChangingBaller == baller && DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                            if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                        } else {
                            if (!headText.gameObject.activeSelf && !baller.needHideHeadText)
                                headText.gameObject.SetActive(true);
                            else if (headText.gameObject.activeSelf && baller.needHideHeadText)
                                headText.gameObject.SetActive(false);
                        }
                    }
                } else {
                    // A label that doesn't qualify is hidden and skips the slider, status and
                    // position updates.
                    if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                    continue;
                }

                // The slider shows hpProgress, with the side flag true for teamA players.
                headText.setSlideValue(baller, baller.hpProgress, baller.team == PRIVORACoreGameManager.current.teamA);

                // In "loseserver" and "runasclient" the slider is set a second time with the flag
                // compared against teamB, which replaces the teamA-based call above.
                if (DFCGM.current.PRIVORAPlayerClub.pvpState == "loseserver" || DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient") {
                    headText.setSlideValue(
                        baller,
                        baller.hpProgress,
                        baller.team == PRIVORACoreGameManager.current.teamB);
                }

                // Assigns the player to the label before the status checks, which run only while
                // the label is visible.
                headText.baller = baller;
                if (headText.gameObject.activeSelf) {
                    headText.checkYellowCard();
                    headText.checkTips();
                    headText.checkSkillCD();
                    headText.checkArmorSkill();
                    headText.checkBookSkillCD();
                }

                // The anchor point is 0.55 units above the head transform, converted to canvas
                // coordinates.
                var pos = PRIVORACoreGameManager.current.convertToCanvasPosition(
                    baller.headTranform.position + Vector3.up * 0.55f);
                // Labels of off-camera players are clamped inside the screen edge: x into [40,
                // Screen.width - 40], and z, which is compared with Screen.height, into [20,
                // Screen.height - 20]. For example, on a screen 1920 wide, x = 2000 becomes 1880
                // and x = -15 becomes 40.
                if (!baller.isInCameraRange()) {
                    if (pos.x > Screen.width - 40) {
                        pos.x = Screen.width - 40;
                    } else if (pos.x < 40) {
                        pos.x = 40;
                    }

                    if (pos.z > Screen.height - 20) {
                        pos.z = Screen.height - 20;
                    } else if (pos.z < 20) {
                        pos.z = 20;
                    }
                }

                var woldPos = CMM.current.ui.getWoldPosFromScreen(pos, headText.rectTrans);
                // A move shorter than 2 world units (squared distance under 4) goes only halfway
                // from the current position, which damps jitter. Longer jumps snap straight to the
                // target.
                if ((woldPos - headText.transform.parent.transform.position).sqrMagnitude < 4f) {
                    woldPos =
                        Vector3.Slerp(headText.transform.parent.transform.position, woldPos,
                                      0.5f);
                }

                // The label's parent is moved, so the whole instantiated prefab follows it.
                headText.transform.parent.transform.position = woldPos;

                // Visibility is checked again for every label, including ones already shown. The
                // label is hidden if the player or its parent or grandparent object is inactive,
                // if the player is being joystick-dragged (outside "runasclient"), or if
                // needHideHeadText is set.
                if (baller.gameObject.activeSelf &&
                    baller.transform.parent.gameObject.activeSelf &&
                    baller.transform.parent.parent.gameObject.activeSelf) {
                    if (PRIVORACoreGameManager.current.isJoystickChangeOnDrag &&
                        PRIVORACoreGameManager.current.joystickChangingBaller == baller && DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient") {
                        if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                    } else {
                        if (!headText.gameObject.activeSelf && !baller.needHideHeadText)
                            headText.gameObject.SetActive(true);
                        else if (headText.gameObject.activeSelf && baller.needHideHeadText)
                            headText.gameObject.SetActive(false);
                    }
                } else {
                    if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                }
            } else {
                if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
            }
        }
    }
}
