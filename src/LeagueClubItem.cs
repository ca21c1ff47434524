/*
 * Shows one small-career stage in a list with its badge, name, stars and first-clear rewards, and
 * greys it out when locked. On click it either explains why the stage is closed or opens the match
 * board for it. flagOfJumpTo must be set before loadData, and getFlagOfOpenBigCareer before the
 * click, to take effect.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LeagueClubItem : CCButtonClickBehaviour
{
    [SerializeField]
    protected Image clubAvatar_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected StarPanel starPanel_;
    [SerializeField]
    protected GameObject jumpToFx_;
    [SerializeField]
    protected GameObject GuideFX_;
    [SerializeField]
    protected LeagueFirstDropItem[] leagueFirstDropItem_;
    [SerializeField]
    protected Button conditionSkipButton_;

    bool flagOfOpenBigCareer_ = true;
    int openClubLevel_ = -1;

    CareerSmall data_;
    bool flagOfJumpTo_;
    bool alreadyExe_;

    bool flagOfIsOpen = false;


    private void Start()
    {
        conditionSkipButton_.onClick.AddListener(conditionSkipButton_click);
    }

    public void loadData(CareerSmall data)
    {

        int tempCareer = GM.current.playerClub.career;
        // Only stages up to one past the cleared career are open, e.g. career 5 opens ids up to 6
        // and locks 7.
        if(data.id>tempCareer+1)
        {
            flagOfIsOpen = false;
            clubAvatar_.color = Color.black;
            clubName_.color = new Color(88 / 255f, 97 / 255f, 118 / 255f, 1f);
            conditionSkipButton_.gameObject.SetActive(false);


        }
        else
        {
            conditionSkipButton_.gameObject.SetActive(true);
            flagOfIsOpen = true;
        }





        data_ = data;

        jumpToFx_.gameObject.SetActive(false);

        clubAvatar_.overrideSprite = CMM.current.ui.createSprite<ClubAvatar>(data.badgeId);
        clubName_.text = data.name;

        var chooseStarCount = data.getStars();
        starPanel_.setStar(chooseStarCount);
        // A three-star stage hides the skip button even when open.
        if(chooseStarCount == 3)
        {
            conditionSkipButton_.gameObject.SetActive(false);
        }


        for(int j = 0 ; j<2 ; j++)
        {
            leagueFirstDropItem_[j].gameObject.SetActive(false);
        }

        if(data.firstItemGroup!=null)
        {

            for(int i = 0,j = data.firstItemGroup.groupItems.Length ; i<j ; i++)
            {
                // Rewards show only before any star is earned. When the group has more than two
                // items the loop breaks after the first, so one is shown; with one or two items,
                // all are shown in the two fixed slots.
                if (chooseStarCount <=0)
                {
                    leagueFirstDropItem_[i].gameObject.SetActive(true);
                    leagueFirstDropItem_[i].loadData(data.firstItemGroup.groupItems[i]);
                }

                if(j>2)
                {
                    break;
                }
            }
        }

        if (flagOfJumpTo_)
        {
            jumpToFx_.gameObject.SetActive(true);
        }
    }

    public void flagOfJumpTo(bool flagOfJumpTo)
    {
        flagOfJumpTo_ = flagOfJumpTo;
    }

    public void alreadyExecuteJumpTo(bool alreadyExe)
    {
        alreadyExe_ = alreadyExe;
    }

    public void getFlagOfOpenBigCareer(bool flagOfOpenBigCareer, int openClubLevel)
    {
        flagOfOpenBigCareer_ = flagOfOpenBigCareer;
        openClubLevel_ = openClubLevel;
    }

    protected override IEnumerator SyncClick()
    {
        // The big-career level check runs first; either failure shows a timed localized message
        // and opens no board.
        if(!flagOfOpenBigCareer_)
        {
            CMM.current.ui.showSingletonMessage("" + openClubLevel_ + l.localize("级开启当前关卡比赛!"), 1.5f);
            yield break;
        }

        if (!flagOfIsOpen)
        {
            CMM.current.ui.showSingletonMessage(l.localize("需通关前一关卡才能开启当前关卡比赛!"), 1.5f);

            yield break;
        }

        var board = CMM.current.ui.show<CareerSmallMatchBoard>();
        UIExtend.CCShow(board.transform);

        board.loadData(data_);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Reachable only while the button is visible, which means an open stage with fewer than three
    /// stars.
    /// </summary>
    void conditionSkipButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ConditionSkipBoard>().loadData(data_ , MatchType.Carrer );
    }
}
