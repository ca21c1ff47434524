/*
 * Drives a club badge widget. load picks the badge sprite and copies it to an optional effect
 * image, and changImg and SetGrey adjust scale and the dark look. ShowClubInfo makes the object a
 * button; a tap fetches the club's visiting-card flag from the server, then opens the share board
 * or shows a notice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORABorderAvter : MonoBehaviour
{
    [SerializeField] private Image clubImg_;
    [SerializeField] private Image clubImgFX_;
    [SerializeField] private Image liuDonImg_;
    [SerializeField] private Image borderImg_;
    [SerializeField] private GameObject particle_;

    public void load(int badge, PRIVORAMatchType currentPRIVORAMatchType = PRIVORAMatchType.None, bool isLiuDong = true, bool isParticle = true)
    {
        if (badge<1)
        {
            badge = 1;
        }
        // The logo entry supplies the default sprite, and Practice and Tower matches then replace
        // it with a sprite looked up by the same badge id.
        PRIVORAClubTeamLogo logo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(badge);
        clubImg_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)logo.resType, logo.resId);

        if(currentPRIVORAMatchType == PRIVORAMatchType.Practice)
        {
            clubImg_.sprite = CMM.current.ui.createSprite<PracticeBadge>(badge);
        }
        if (currentPRIVORAMatchType == PRIVORAMatchType.Tower)
        {
            clubImg_.sprite = CMM.current.ui.createSprite<TowerBadge>(badge);
        }

        // The optional effect image copies whichever sprite was chosen last.
        if (clubImgFX_ != null)
        {
            clubImgFX_.sprite = clubImg_.sprite;
        }
        if (particle_ != null)
        {
            particle_.SetActive(isParticle);
        }
    }

    public void loadWorldRank(int clubId = -99, int areaId = -99)
    {
    }

    public void changImg(float bgsize, float iconsize)
    {
        transform.localScale = new Vector3(bgsize, bgsize, 1);
        clubImg_.transform.localScale = new Vector3(iconsize, iconsize, 1);
        if (clubImgFX_ != null)
        {
            clubImgFX_.transform.localScale = new Vector3(iconsize, iconsize, 1);
        }
    }

    /// <summary>
    /// true tints the logo and border black and hides the flowing and effect images; false restores
    /// white and shows them.
    /// </summary>
    public void SetGrey(bool state = false)
    {
        if (clubImg_ != null)
        {
            clubImg_.color = state ? Color.black : Color.white;
        }

        if (borderImg_ != null)
        {
            borderImg_.color = state ? Color.black : Color.white;
        }

        if (liuDonImg_ != null)
        {
            liuDonImg_.gameObject.SetActive(!state);
        }

        if (clubImgFX_ != null)
        {
            clubImgFX_.gameObject.SetActive(!state);
        }
    }

    /// <summary>
    /// Holds the club opened on tap; an id of 0 or less passed to ShowClubInfo makes a tap only
    /// play the click sound.
    /// </summary>
    int clubId_ = -99;

    public void ShowClubInfo(int clubId)
    {
        clubId_ = clubId;
        // This reuses an existing Button or adds one, so any badge object can be made tappable.
        var button_ = GetComponent<Button>();

        if (button_ == null)
        {
            button_ = gameObject.AddComponent<Button>();
        }

        // The listener is registered once, so repeated calls open the card once per tap.
        button_.onClick.RemoveListener(infoButton_click);
        button_.onClick.AddListener(infoButton_click);
    }

    void infoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (clubId_ > 0)
        {
            StartCoroutine(showInfo());
        }
    }

    IEnumerator showInfo()
    {
        var syncData = new PRIVORAGetVisitingCardFalgWrapper();
        syncData.visitedClubId = clubId_;
        yield return StartCoroutine(syncData.sync());
        // On a server error the coroutine stops without showing anything; otherwise the result is
        // stored before its flags are read.
        if (syncData.hasServerError)
        {
            yield break;
        }
        syncData.syncToMemory();

        // The share board opens when the flag is 0 or the club is the player's own; otherwise a
        // localized notice shows for 1.5 seconds.
        if (syncData.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == clubId_)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/").onLoad(
                clubId_
                , syncData.visitCardFlag
                , syncData.doubleFlag);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
    }
}
