/*
 * Dress-room entry button that shows a red marker while the club has new jerseys, refreshed each
 * time it is enabled, and opens the dressing-room UI on click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnDressRoom : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    private Image redImage;

    private void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        //球衣新获得标志显示
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.NewClubCloths))
        {
            if (!redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(true);
        }
        else
        {
            if (redImage.gameObject.activeSelf)
                redImage.gameObject.SetActive(false);
        }
    }

    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<PRIVORAGengYiShi>("Prefabs/UI/DressRoom/");
        // Waits one frame after opening the panel before the click coroutine ends.
        yield return new WaitForEndOfFrame();
    }
}
