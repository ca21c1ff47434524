/*
 * Friend button that opens the friend board and, every frame, shows a red dot exactly while a
 * friend-apply notice is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnFriend : CCButtonClickBehaviour
{
    [SerializeField] private Image redImage;
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<FriendBoard>();
        yield return new WaitForEndOfFrame();
    }

    void OnEnable()
    {
        // The dot is hidden on enable, and Update then overwrites it from the friend-apply flag.
        redImage.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
        if (CCGlobalVariable.notifyFriendsApply)
        {
            redImage.gameObject.SetActive(true);
        }
        else
        {
            redImage.gameObject.SetActive(false);
        }
	}
}
