/*
 * Draws a minimap of the match. Once team A has players, it builds one dot per player (team B
 * first, then team A) plus a ball dot. Every frame it maps world x and z onto the panel's size,
 * highlights the last ball holder and hides dots whose player is inactive. changeToMatchCameraDir
 * moves and rotates the parent panel to suit the active camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PRIVORARadarPanel : MonoBehaviour
{
    /// <summary>
    /// Kept index-aligned with ballerList_, because Update reads radars_[i] for ballerList_[i].
    /// </summary>
    private List<PRIVORARadarBaller> radars_ = new List<PRIVORARadarBaller>();

    private PRIVORARadarBaller lastRadarBaller_;

    private List<PRIVORABaller> ballerList_ = new List<PRIVORABaller>();

    private RectTransform ballTrans_;

    /// <summary>
    /// Panel units per world unit. For example, a 200-wide panel on a 100-wide field gives 2, so a
    /// player at x = 10 is drawn at 20.
    /// </summary>
    private Vector2 factor_;

    /// <summary>
    /// Parent positions used for non-"F" cameras (dirL_) and for the "F" camera (dirB_).
    /// </summary>
    private Vector3 dirL_ = new Vector3(0, 88, 0);
    private Vector3 dirB_ = new Vector3(0, 110, 0);
    /// <summary>
    /// True means the dirL_ layout is in effect, so the first switch to a non-"F" camera does
    /// nothing.
    /// </summary>
    private bool isL_ = true;

    private bool isExe;
    private IEnumerator Start()
    {
        // Polls each frame until team A has players, then waits briefly and runs the same build as
        // OnEnable.
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.04f);
        OnEnable();

    }

    void OnEnable()
    {
        // isExe makes the dots get built only once; if team A has no players yet, building waits
        // for Start or a later enable.
        if (PRIVORACoreGameManager.current.teamA.ballers.Length != 0 && !isExe)
        {
            isExe = true;
            // The field's Width maps to the panel's x axis and its Length maps to the panel's y
            // axis.
            factor_.x = GetComponent<RectTransform>().rect.size.x/DFCGM.current.field.Width;
        factor_.y = GetComponent<RectTransform>().rect.size.y / DFCGM.current.field.Length;
        ballerList_.Clear();
        // Team B goes first, so with 11 players per side indices 0 to 10 are team B. Below, those
        // get blueDot unless pvpState is "runasclient", in which case the choice flips.
        ballerList_.AddRange(PRIVORACoreGameManager.current.teamB.ballers);
        ballerList_.AddRange(PRIVORACoreGameManager.current.teamA.ballers);
        GameObject radarBall = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORARadarBall");
        GameObject redDot = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORARadarGreen");
        GameObject blueDot = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/UI/CoreGame/PRIVORARadarRed");

        for (int i = 0, max = ballerList_.Count; i < max; i++)
        {
            PRIVORABaller baller = ballerList_[i];
            GameObject go=null;
            if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
            {
                go = Instantiate(i < 11 ? blueDot : redDot);
            }
            else
            {
                go = Instantiate(i >= 11 ? blueDot : redDot);
            }
            
            go.name = baller.name;
            // Passing false keeps the prefab's local layout instead of its world position.
            go.transform.SetParent(transform, false);
            radars_.Add(go.GetComponent<PRIVORARadarBaller>());
        }

        GameObject ball = Instantiate(radarBall);
        ball.name = "RadarBall";
        ball.transform.SetParent(transform, false);
        ballTrans_ = ball.GetComponent<RectTransform>();
        }
        
    }

    public void changeToMatchCameraDir()
    {
        // Moves and rotates the parent panel, not this one.
        var rectTrans = transform.parent as RectTransform;
        var cameraType = PRIVORACoreGameManager.current.switchCameras.current.name;
        float time = 0.25f;
        // The "F" camera uses dirB_ with a rotation of 360; any other camera uses dirL_ with -90,
        // and isL_ prevents replaying the same move.
        if(cameraType.Equals("F")){
            if (isL_)
            {
                isL_ = false;
                rectTrans.runAction(new CCMoveToAP(dirB_, time));
                rectTrans.runAction(new CCRotateTo(360, time));
            }
        }else{
            if (!isL_)
            {
                isL_ = true;
                rectTrans.runAction(new CCMoveToAP(dirL_, time));
                rectTrans.runAction(new CCRotateTo(PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.FirstHalf?-90:-90, time));
            }
        }
    }

    

    void Update()
    {
        // ballTrans_ is set only after the build, so Update does nothing until then.
        if (ballerList_ != null && ballTrans_ != null)
        {
            for (int i = 0, max = ballerList_.Count; i < max; i++)
            {
                PRIVORABaller baller = ballerList_[i];
                // The highlight changes only when the holder changes, and the previous dot's
                // highlight is turned off.
                if (baller == PRIVORACoreGameManager.current.lastHoldingBaller&& lastRadarBaller_ != radars_[i])
                {
                    radars_[i].blurObj.SetActive(true);
                    if (lastRadarBaller_ != null)
                    {
                        lastRadarBaller_.blurObj.SetActive(false);
                    }
                    lastRadarBaller_ = radars_[i];
                }
                // World z becomes panel y, and height is ignored.
                radars_[i].rectTrans.localPosition = new Vector3(baller.transform.position.x * factor_.x, baller.transform.position.z * factor_.y, 0);

                // A dot is shown only when the player, its parent and its grandparent are all
                // active.
                radars_[i].gameObject.SetActive(baller.gameObject.activeSelf&& baller.transform.parent.gameObject.activeSelf && baller.transform.parent.parent.gameObject.activeSelf);
            }
            ballTrans_.localPosition = new Vector3(PRIVORACoreGameManager.current.football.transform.position.x * factor_.x, PRIVORACoreGameManager.current.football.transform.position.z * factor_.y, 0);
        }
    }
}
