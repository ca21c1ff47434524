/*
 * A match button that cycles the match camera and updates its label and the radar direction, first
 * in the Start coroutine and then on each permitted click. Its own Update deactivates it whenever
 * the club's pvpState is non-empty.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 切换比赛相机
/// </summary>
public class PRIVORAChangCameraTapped : PRIVORAButtonClickBehaviour
{
    /// <summary>
    /// 显示镜头
    /// </summary>
    private Text text_;

    /// <summary>
    /// 进攻方向
    /// </summary>
    private PRIVORARadarPanel radarPanel_;

    /// <summary>
    /// Runs as a coroutine so it can wait frame by frame until the manager's switchCameras exists
    /// before reading the current camera. In golden-award matches the button is first moved 8 units
    /// down.
    /// </summary>
    IEnumerator Start()
    {
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)//点球大战
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8, transform.localPosition.z);
        }
        gameObject.SetActive(true);
        while (PRIVORACoreGameManager.current.switchCameras == null)
        {
            yield return new WaitForEndOfFrame();
        }
        text_ = GetComponentInChildren<Text>();
        text_.text = getCameraShowName(PRIVORACoreGameManager.current.switchCameras.current.name);

        radarPanel_ = transform.parent.GetComponentInChildren<PRIVORARadarPanel>();
        if (radarPanel_ != null)
            radarPanel_.changeToMatchCameraDir();
    }

    /// <summary>
    /// 比赛镜头显示名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private string getCameraShowName(string name)
    {
        return "";
    }

    /// <summary>
    /// Clicks are refused with a message until guide step 904 is passed, and also during
    /// FetterGuide matches. Otherwise the camera switches, and the label and the radar direction
    /// follow the new current camera.
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(904))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
            yield break;
        }
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
            yield break;
        }
        PRIVORACoreGameManager.current.switchCameras.OnSwitching();
        text_.text = getCameraShowName(PRIVORACoreGameManager.current.switchCameras.current.name);
        if (radarPanel_ != null)
        {
            radarPanel_.changeToMatchCameraDir();
        }

        yield return new WaitForEndOfFrame();
    }

    private void Update()
    {
        // Checked each frame while the button is active; a non-empty pvpState deactivates it.
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "") {
            if (gameObject.activeSelf) {
                gameObject.SetActive(false);
            }
        } else {
            if (!gameObject.activeSelf) {
                gameObject.SetActive(true);
            }
        }
    }
}
