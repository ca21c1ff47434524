/*
 * Shows one selectable team logo in a picker list. loadData must run first: it stores the logo,
 * sets its sprite, shows the highlight when the logo is the player's current badge, and keeps a
 * callback. A button press then passes the logo id to that callback. OnImgItemClick is a separate
 * coroutine that sends the logo id as the new badge and closes boardParent if the server reports
 * no error.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ClubInfoImgItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Image soulStoneAvatar_;

    [SerializeField]
    protected Button chooseImgButton_;

    ClubTeamLogo clubTeamLogo_;
    public Transform boardParent;
    /// <summary>
    /// Set by loadData and called by click with the logo id. It may stay null, in which case a
    /// click only plays the sound.
    /// </summary>
    Action<int> callback_;

    private void Awake()
    {
        chooseImgButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Sets clubTeamLogo_ before calling SetBgImg, because SetBgImg reads its id.
    /// </summary>
    public void loadData(ClubTeamLogo clubTeamLogo, Action<int> callback)
    {
        this.clubTeamLogo_ = clubTeamLogo;
        itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
        SetBgImg(GM.current.playerClub.badgeId);
        this.callback_ = callback;
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (callback_ != null)
        {
            callback_(this.clubTeamLogo_.id);
        }
    }

    public void SetBgImg(int clubId)
    {
        // Shows the background only for the logo whose id equals clubId, so among items loaded
        // with the same badge id at most one is marked.
        soulStoneAvatar_.gameObject.SetActive(clubTeamLogo_.id == clubId);//背景
    }

    protected IEnumerator OnImgItemClick()
    {
        var gmComponent = this.transform.CCFindInParents<ClubInfoChooseImg>();
        GetClubInfoImgWrapper w = new GetClubInfoImgWrapper();
        w.badgeId = clubTeamLogo_.id;
        yield return StartCoroutine(w.sync());
        // On a server error the board stays open and memory is left as it was.
        if (w.hasServerError)
        {
            yield break;
        }

        w.syncToMemory();
        this.boardParent.CCClose(true);

        yield return new WaitForEndOfFrame();
    }
}
