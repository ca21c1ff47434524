/*
 * Friend challenge button: a click opens the friend challenge info board through show, then waits
 * a frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BtnFriendChallengeInfo : CCButtonClickBehaviour
{

    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<FriendChallengeInfoBoard>();
        yield return new WaitForEndOfFrame();
    }
}
