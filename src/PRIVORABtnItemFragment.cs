/*
 * Opens the debris bag board when clicked, and keeps its red dot in step with the club's
 * NEW_CLUB_ITEM red point state each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnItemFragment : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private Image redImage;

    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.showScale<PRIVORADebrisBagBoard>("Prefabs/UI/Bag/");
        yield return new WaitForEndOfFrame();
    }

    void OnEnable()
    {
        ShowRedPoint();
    }

    /// <summary>
    /// SetActive is called only when the dot's current state differs from the red point state, so
    /// repeated calls change nothing.
    /// </summary>
    public void ShowRedPoint(bool fromServer = false)
    {
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.NEW_CLUB_ITEM) )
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
