/*
 * A sign-in number tile finds its tick and avatar images by child name, lets clicks through only
 * once today's sign-in is no longer needed, and then shows the SignTip popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 签到的号码物品
/// </summary>
public class Footballer_NumberItem : CCButtonClickBehaviour
{
    // item avatar
    protected Image itemAvatar_;
    // ok
    protected Image ok_;
    protected override void Awake()
    {
        base.Awake();
        // Inactive children are included so the hidden OK tick is found; a missing name leaves its
        // field null.
        foreach (var a in this.GetComponentsInChildren<Image>(true))
        {
            if (a.gameObject.name == "OK")
            {
                ok_ = a;
            }
            else if (a.gameObject.name == "ItemAvatar")
            {
                itemAvatar_ = a;
            }
        }
    }

    protected override bool CanClick()
    {
        return !GM.current.playerClub.needSignToday();
    }
    protected override IEnumerator SyncClick()
    {
        CMM.current.ui.show<SignTip>();
        yield return new WaitForEndOfFrame();
    }
    // already sign
    public void AlreadySign()
    {
        // Requires an Image child named OK.
        ok_.gameObject.SetActive(true);
    }
}
