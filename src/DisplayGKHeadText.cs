/*
 * Shows a floating label over each goalkeeper with two percentage figures, coloured by side. Start
 * waits until team A has ballers, then builds one label per keeper, team A's first, so nameList_
 * and ballerList_ stay index-aligned. Each LateUpdate reads the match state, the active camera and
 * the ball position to decide visibility. It then refreshes the text and moves each label to its
 * keeper's head on the canvas, clamped inside the screen when the keeper is out of camera range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayGKHeadText : MonoBehaviour
{
    /// <summary>
    /// Labels in the same order as ballerList_, which LateUpdate pairs with them by index.
    /// </summary>
    List<GKName>   nameList_      = new List<GKName>();
    List<Baller>   ballerList_    = new List<Baller>();

    public Color color   = Color.green;
    public Color opColor = Color.red;

    IEnumerator Start ()
    {
        while (CoreGameManager.current.teamA.ballers.Length == 0) yield return new WaitForEndOfFrame();

        ballerList_.Add(CoreGameManager.current.teamA.GKBaller);
        ballerList_.Add(CoreGameManager.current.teamB.GKBaller);

        var loadGO = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/GKName");

        for (int i = 0 , length = ballerList_.Count; i < length; i++)
        {
            var baller  = ballerList_[i];
            var go      = Instantiate(loadGO) as GameObject;
            go.name     = baller.name;

            go.transform.SetParent(this.transform, false);

            var name = go.GetComponent<GKName>();

            // Index 0 is team A's keeper and gets color; index 1, team B's keeper, gets opColor.
            if (i > 0)
            {
                name.setTextColor(opColor);
            }
            else
            {
                name.setTextColor(color);
            }

            nameList_.Add(name);
        }
    }

    void LateUpdate ()
    {
        if (CoreGameManager.current.switchCameras == null || CoreGameManager.current.lastHoldingBaller == null) return;

        if(CoreGameManager.current.matchState != MatchState.Normal)
        {
            for (int i = 0 , length = nameList_.Count; i < length; i++)
            {
                var name = nameList_[i];

                if (name.gameObject.activeSelf)
                {
                    name.gameObject.SetActive(false);
                }
            }

            return;
        }

        for (int i = 0, length = nameList_.Count; i < length; i++)
        {
            var baller = ballerList_[i];
            var name   = nameList_[i];

            if(baller != null && baller.gameObject.activeSelf &&
                CoreGameManager.current.switchCameras.current.name != "F" &&
                CoreGameManager.current.switchCameras.current.name != "3DCamera" &&
                CoreGameManager.current.switchCameras.current.name != "BreakthrowSkillCamera(Clone)" &&
                CoreGameManager.current.switchCameras.current.name != "ShootCamera(Clone)" &&
                CoreGameManager.current.switchCameras.current.name != "ShootGoalCenterCamera(Clone)")
            {
                // A label shows only when the ball's z sign is the opposite of the keeper's attack
                // direction, that is while the ball is in the keeper's own half. Mathf.Sign
                // returns 1 for zero, so a ball exactly on z = 0 counts as positive.
                if (Mathf.Sign(CoreGameManager.current.football.transform.position.z) == -1 * baller.team.attackForward.z)
                {
                    // needHideHeadText only switches visibility; the text and position below keep
                    // updating while it is set.
                    if (!name.gameObject.activeSelf && !baller.needHideHeadText)
                    {
                        name.gameObject.SetActive(true);  
                    }else if(name.gameObject.activeSelf && baller.needHideHeadText)
                    {
                        name.gameObject.SetActive(false);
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

                var targetTeamData = baller.theOtherTeam.data;

                // Example: scoreExtraDemand 0.5 and an opponent shootFactor of 0.25 give value 1.5
                // and difference 1.25, shown as "125 / 150".
                float value           = 1 + baller.data.scoreExtraDemand;
                float differenceValue = value - targetTeamData.shootFactor;

                string str = this.getInt(differenceValue) + " / " + this.getInt(value);

                name.setText(str);

                var pos = CoreGameManager.current.convertToCanvasPosition(baller.headTranform.position + Vector3.up * 0.55f);
              
                // An off-camera keeper has its label pinned inside a 60-pixel margin on the left
                // and right and a 20-pixel margin at the top and bottom, so it stays visible at
                // the edge.
                if (!baller.isInCameraRange())
                {
                    if (pos.x > Screen.width - 60)
                    {
                        pos.x = Screen.width - 60;
                    }
                    else if (pos.x < 60)
                    {
                        pos.x = 60;
                    }

                    if (pos.y > Screen.height - 20)
                    {
                        pos.y = Screen.height - 20;
                    }
                    else if (pos.y < 20)
                    {
                        pos.y = 20;
                    }
                }
                

                var finalValue = CMM.current.ui.getWoldPosFromScreen(pos, name.rectTrans);

                // Moves shorter than 2 world units (squared under 4) go halfway each frame to
                // smooth jitter; larger jumps snap straight to the target.
                if ((finalValue - name.transform.position).sqrMagnitude < 4)
                {
                    finalValue = Vector3.Slerp(name.transform.position, finalValue, .5f);
                }


                name.transform.position = finalValue;
            }else
            {
                if (name.gameObject.activeSelf)
                {
                    name.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Turns a fraction into whole percent by flooring, so 1.257 gives 125 and -0.255 gives -26,
    /// rounding down rather than toward zero.
    /// </summary>
    int getInt(float f)
    {
        f *= 100;
        f = Mathf.FloorToInt(f);

        return (int)f;
    }
}
