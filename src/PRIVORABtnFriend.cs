/*
 * A button that opens the friend board when clicked and shows a red dot while the club's FriendNew
 * red-point state is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnFriend : PRIVORAButtonClickBehaviour, IDFCRedPoint
{
    [SerializeField]
    private Image redImage;
    #region 事件处理

    protected override IEnumerator SyncClick()
    {
        // The argument is the prefab folder for the board.
        CMM.current.ui.show<PRIVORAFriendBoard>("Prefabs/UI/Friend/");
        yield return new WaitForEndOfFrame();
    }

    #endregion

    #region IDFCRedPoint

    private void OnEnable()
    {
        // Rechecks on every enable, so the dot matches the club state whenever the button
        // reappears.
        ShowRedPoint();
    }
    
    public void ShowRedPoint(bool fromServer = false)
    {
        
        // SetActive runs only when the state differs from the current one.
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.FriendNew))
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
    #endregion
}
