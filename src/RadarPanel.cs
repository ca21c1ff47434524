/*
 * Draws a minimap of the match: one dot per player of both teams plus a dot for the ball, moved
 * every frame from world x and z. The dots are built once, by OnEnable or by Start once team A has
 * players. radars_ stays index-aligned with ballerList_, so Update can pair each player with its
 * dot. The dot of lastHoldingBaller is highlighted through its blurObj. changeToMatchCameraDir
 * moves and rotates the parent panel to suit the active camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class RadarPanel : MonoBehaviour
{
    RadarBaller lastRadarBaller_;
    /// <summary>
    /// Parent panel positions for the two layouts; isL_ records which one was last applied, so
    /// repeated calls in the same camera state do nothing.
    /// </summary>
    Vector3 dirL_ = new Vector3(0, 88, 0);
    Vector3 dirB_ = new Vector3(0, 110, 0);
    bool isL_ = true;
    Vector2 factor_;
    IEnumerator Start()
    {

        // Waits until team A has players, then builds the dots if OnEnable could not yet.
        while (true)
        {
            if (CoreGameManager.current.teamA.ballers.Length != 0)
                break;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.04f);
        // Calling OnEnable again builds nothing if it already ran, since isExe is set on the first
        // build.
        OnEnable();

    }
    List<Baller> ballerList_;
    List<RadarBaller> radars_ = new List<RadarBaller>();
    RectTransform ballTrans_;
    bool isExe = false;

    void OnEnable()
    {
        if (CoreGameManager.current.teamA.ballers.Length != 0 && isExe == false)
        {
            isExe = true;
            // Scale factors map field units to panel units: a 200-unit-wide panel over a field
            // Width of 100 gives 2, so a player at x = 10 sits at 20.
            factor_.x = GetComponent<RectTransform>().rect.size.x / GM.current.field.Width;
            factor_.y = GetComponent<RectTransform>().rect.size.y / GM.current.field.Length;
            ballerList_ = new List<Baller>();
            // Team B is added first, so indexes 0 to 10 hold team B when it has 11 players; the
            // colour choice below depends on that order.
            ballerList_.AddRange(CoreGameManager.current.teamB.ballers);
            ballerList_.AddRange(CoreGameManager.current.teamA.ballers);
            GameObject radarBall_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/RadarBall");
            GameObject radarGreen_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/RadarGreen");
            GameObject radarRed_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI/RadarRed");
        GameObject g;
            for(int i = 0,len =ballerList_.Count;i<len;i++)
            {
                Baller  b = ballerList_[i];
                // Outside "runasclient" the first 11 dots are red and the rest green; under
                // "runasclient" the colours swap.
                if (GM.current.playerClub.pvpState != "runasclient")
                    g = GameObject.Instantiate(i < 11 ? radarRed_ : radarGreen_);
                else
                    g = GameObject.Instantiate(i >= 11 ? radarRed_ : radarGreen_);
                g.name = b.name;
                g.transform.SetParent(transform, false);
                radars_.Add(g.GetComponent<RadarBaller>());
            }
            GameObject ball_ = GameObject.Instantiate(radarBall_);
            ball_.name = "RadarBall";
            ball_.transform.SetParent(transform, false);
            ballTrans_ = ball_.GetComponent<RectTransform>();
        }
    }

    void Update()
    {
        if(ballerList_!=null)
        {
            for (int i = 0, len = ballerList_.Count; i < len; i++)
            {
                Baller b = ballerList_[i];
                RadarBaller r = radars_[i];
                // The highlight changes only when the holder's dot differs from the last one, and
                // the old dot's blur is then switched off.
                if (b == CoreGameManager.current.lastHoldingBaller)
                {
                    if (lastRadarBaller_ != r)
                    {
                        r.blurObj.SetActive(true);
                        if (lastRadarBaller_ != null)
                        {
                            lastRadarBaller_.blurObj.SetActive(false);
                        }
                        lastRadarBaller_ = r;
                    }
                }
                r.rectTrans.localPosition = new Vector3(b.transform.position.x * factor_.x, b.transform.position.z * factor_.y, 0);
                // A dot shows only while its player, the player's parent and its grandparent
                // objects are all active.
                r.gameObject.SetActive(b.gameObject.activeSelf && b.transform.parent.gameObject.activeSelf && b.transform.parent.parent.gameObject.activeSelf);
            }
            ballTrans_.localPosition = new Vector3(CoreGameManager.current.football.transform.position.x * factor_.x, CoreGameManager.current.football.transform.position.z * factor_.y, 0);
        }
    }

    public void changeToMatchCameraDir()
    {
        RectTransform rectTrans_ = transform.parent as RectTransform;
        string cameraName = CoreGameManager.current.switchCameras.current.name;
        float time = 0.25f;
        if (cameraName.Equals("F"))
        {
            if (isL_)
            {
                isL_ = false;
                rectTrans_.runAction(new CCMoveToAP(dirB_, time));
                rectTrans_.runAction(new CCRotateTo(360, time));
            }
        }
        else
        {
            if (!isL_)
            {
                isL_ = true;
                rectTrans_.runAction(new CCMoveToAP(dirL_, time));
                rectTrans_.runAction(new CCRotateTo(CoreGameManager.current.timeState == MatchTimeState.FirstHalf ? -90 : -90, time));
            }
        }
    }
}
