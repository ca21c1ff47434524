/*
 * Drives a button that opens the hotspot countdown board and keeps a red badge image in step with
 * player and global flags. The badge is checked again on enable and through ShowHotspot, and both
 * pass fromServer as false. Only a call with fromServer true also refreshes the match items in
 * memory, and only while the HotsTop red-point state is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PRIVORABtnHotspot : PRIVORAButtonClickBehaviour, IDFCRedPoint, IDFCHotsPot
{
    [SerializeField] private Image redImage;

    protected override IEnumerator SyncClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var run = CMM.current.ui.showPRIVORAScale<PRIVORACountDownAllBorad>("Prefabs/UI/Hotspot/");
        yield return new WaitForEndOfFrame();
    }

    private void OnEnable()
    {
        ShowRedPoint(false);
    }

    /// <summary>
    /// The HotsTop red-point state comes first: when it is set the badge shows whatever the other
    /// flags hold, and when it is clear the badge shows only if isFirstClickHotsPot and
    /// notifySysHotspot are both true.
    /// </summary>
    public void ShowRedPoint(bool fromServer = false)
    {
        //如果点击球场显示后，直接返回true,不灯
        //直到点击体育馆的红色激活标志，才设为false,直到再次推送激活
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.HotsTop))
        {
            // Checking activeSelf first means SetActive is called only when the badge state
            // actually changes.
            if (!redImage.gameObject.activeSelf)
            {
                redImage.gameObject.SetActive(true);
            }
            if (fromServer)
            {
                StartCoroutine(LoadData());
            }
        }
        else
        {
            if (DFCGM.current.PRIVORAPlayerClub.isFirstClickHotsPot == true && PRIVORASingleton<PRIVORAGlobalVariable>.current.notifySysHotspot == true)
            {
                if (!redImage.gameObject.activeSelf)
                {
                    redImage.gameObject.SetActive(true);
                }
            }
            else
            {
                if (redImage.gameObject.activeSelf)
                {
                    redImage.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ShowHotspot()
    {
        ShowRedPoint();
    }

    /// <summary>
    /// On a server error the coroutine stops before syncToMemory, so the match items already in
    /// memory stay as they were.
    /// </summary>
    IEnumerator LoadData()
    {
        PRIVORAGetAllMatchItemsWrapper items = new PRIVORAGetAllMatchItemsWrapper();

        yield return StartCoroutine(items.sync());

        if (items.hasServerError)
        {
            yield break;
        }
        items.syncToMemory();
    }
}
