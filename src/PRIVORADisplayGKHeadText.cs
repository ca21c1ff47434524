/*
 * Shows a numeric label over each goalkeeper, built from the keeper's scoreExtraDemand and the
 * opposing team's shootFactor. A keeper's label appears only while the ball's z position is on the
 * side opposite its team's attackForward.z. Start creates one DFCGKName per keeper, teamA's first.
 * LateUpdate hides all labels outside the Normal match state, then updates the text and screen
 * position of the visible ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORADisplayGKHeadText : MonoBehaviour {

    private List<DFCGKName> nameList_ = new List<DFCGKName>();
    /// <summary>
    /// Filled in Start with teamA's and then teamB's GKBaller, and nameList_[i] is the label for
    /// ballerList_[i].
    /// </summary>
    private List<PRIVORABaller> ballerList_ = new List<PRIVORABaller>();

    /// <summary>
    /// Green goes to index 0 and red to index 1 by default. Both fields are public and can be
    /// changed in the inspector.
    /// </summary>
    public Color color = Color.green;
    public Color opColor = Color.red;

    private IEnumerator Start() {
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0) {
            yield return new WaitForEndOfFrame();
        }

        ballerList_.Add(PRIVORACoreGameManager.current.teamA.GKBaller);
        ballerList_.Add(PRIVORACoreGameManager.current.teamB.GKBaller);
        var gkres = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/DFCGKName");
        for (int i = 0, imax = ballerList_.Count; i < imax; i++) {
            var baller = ballerList_[i];
            var trans = Instantiate(gkres);
            trans.name = baller.name;
            trans.transform.SetParent(transform, false);
            var dfcballerName = trans.GetComponent<DFCGKName>();
            // Index 0 (teamA's keeper) gets color and index 1 gets opColor. pvpState is not
            // consulted here.
            if (i > 0) {
                dfcballerName.setTextColor(opColor);
            } else {
                dfcballerName.setTextColor(color);
            }
            nameList_.Add(dfcballerName);
        }
    }

    void LateUpdate() {
        // Skips the frame until both the camera and the last ball holder exist.
        if (PRIVORACoreGameManager.current.switchCameras == null || PRIVORACoreGameManager.current.lastHoldingBaller == null)
            return;

        // Outside the Normal state, every keeper label is hidden.
        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal) {
            for (int i = 0, imax = nameList_.Count; i < imax; i++) {
                var headText = nameList_[i];
                if (headText.gameObject.activeSelf) {
                    headText.gameObject.SetActive(false);
                }
            }

            return;
        }

        for (int i = 0, imax = nameList_.Count; i < imax; i++) {
            var baller = ballerList_[i];
            var headText = nameList_[i];
            if (baller && baller.gameObject.activeSelf &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "F" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "3DCamera" &&
                PRIVORACoreGameManager.current.switchCameras.current.name !=
                "PRIVORABreakthrowSkillCamera(Clone)" &&
                PRIVORACoreGameManager.current.switchCameras.current.name != "PRIVORAShootCamera(Clone)" &&
                PRIVORACoreGameManager.current.switchCameras.current.name !=
                "PRIVORAShootGoalCenterCamera(Clone)") {
                // Mathf.Sign returns 1 for zero and positive values and -1 for negative ones. With
                // attackForward.z = 1 the label shows only while the ball's z is negative, and
                // with -1 only while it is zero or positive. Otherwise the label is hidden and the
                // iteration is skipped.
                if (Mathf.Sign(PRIVORACoreGameManager.current.football.transform.position.z) ==
                    -1 * baller.team.attackForward.z) {
                    if (!headText.gameObject.activeSelf && !baller.needHideHeadText)
                        headText.gameObject.SetActive(true);
                    else if (headText.gameObject.activeSelf && baller.needHideHeadText)
                        headText.gameObject.SetActive(false);
                } else {
                    if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
                    continue;
                }

                var data = baller.theOtherTeam.data;
                // shootF is 1 plus the keeper's scoreExtraDemand, and dis subtracts the opposing
                // team's shootFactor from it. For example, 0.5 and 0.25 give shootF = 1.5 and dis
                // = 1.25, so the text reads "125 / 150".
                var shootF = 1 + baller.data.scoreExtraDemand;
                var dis = shootF - data.shootFactor;
                var text = getInt(dis) + " / " + getInt(shootF);
                headText.setText(text);
                var pos = PRIVORACoreGameManager.current.convertToCanvasPosition(
                    baller.headTranform.position + Vector3.up * 0.55f);
                // Off-camera keepers are clamped to x in [60, Screen.width - 60] and z in [20,
                // Screen.height - 20]. The horizontal margin is wider than the 40 used for the
                // player labels.
                if (!baller.isInCameraRange()) {
                    if (pos.x > Screen.width - 60) {
                        pos.x = Screen.width - 60;
                    } else if (pos.x < 60) {
                        pos.x = 60;
                    }

                    if (pos.z > Screen.height - 20) {
                        pos.z = Screen.height - 20;
                    } else if (pos.z < 20) {
                        pos.z = 20;
                    }
                }

                var woldPos = CMM.current.ui.getWoldPosFromScreen(pos, headText.rectTrans);
                // Unlike the other labels, this one moves its own transform rather than its
                // parent. A move under 2 units goes halfway, and larger moves snap.
                if ((woldPos - headText.transform.position).sqrMagnitude < 4f) {
                    woldPos =
                        Vector3.Slerp(headText.transform.position, woldPos, 0.5f);
                }

                headText.transform.position = woldPos;
            } else {
                if (headText.gameObject.activeSelf) headText.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scales by 100 and floors toward negative infinity, so 1.25 gives 125 and -0.004 gives -1.
    /// </summary>
    private int getInt(float f) {
        f = f * 100;
        f = Mathf.FloorToInt(f);
        return (int) f;
    }
}
