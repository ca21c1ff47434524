/*
 * Fills one ranking row in one of two layouts held on the same object. load shows the Normal_
 * layout with plain rank and name texts, and CustomLoad1 shows the Custom1_ layout with crowns for
 * the top three. loadingShow fills the Normal_ layout in white with no star. Each hides the other
 * layout when that object is assigned, and asks the matching one-on-one info widget for the club's
 * data when a club name is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankHomePageItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject Star_;
    [SerializeField]
    protected GameObject Normal_;
    [SerializeField]
    protected Text Rank_;
    [SerializeField]
    protected Text Name_;
    [SerializeField]
    protected GameObject Custom1_;
    [SerializeField]
    protected Text rankNumTxt_;
    [SerializeField]
    protected Text rankName_;
    [SerializeField]
    protected Image[] crowns_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfoCustom_;
    public void load(int groupIndex, int index, PRIVORAHomePageRankData homePageRankData)
    {
        if (Normal_ != null)
        {
            Normal_.SetActive(true);
        }
        if (Custom1_ != null)
        {
            Custom1_.SetActive(false);
        }

        // The star marks the player's own club, and both name and id must match, so an equal name
        // with another id leaves it off.
        Star_.SetActive(homePageRankData.clubName == DFCGM.current.PRIVORAPlayerClub.name
                        && homePageRankData.clubId == DFCGM.current.PRIVORAPlayerClub.id);

        // Zero or negative ranks blank both texts.
        if (homePageRankData.rank <= 0)
        {
            Rank_.text = "";
            Name_.text = "";
        }
        else
        {
            Rank_.text = homePageRankData.rank.ToString();
            if(homePageRankData.clubName != null)
            {
                Name_.text = homePageRankData.clubName.ToString();
                if(oneOnOneRankInfo_ != null)
                {
                    oneOnOneRankInfo_.LoadRankData(homePageRankData.clubId);
                }
            }
            else
            {
                Name_.text = "";
            }
        }
        // Only the first row is turned black; other rows keep whatever color the text already had,
        // which loadingShow sets to white.
        if (index == 0)
        {
            Rank_.color = Color.black;
            Name_.color = Color.black;
        }
    }

    public void CustomLoad1(int groupIndex, int index, PRIVORAHomePageRankData homePageRankData)
    {
        if (Normal_ != null)
        {
            Normal_.SetActive(false);
        }
        if (Custom1_ != null)
        {
            Custom1_.SetActive(true);
        }
        Star_.SetActive(homePageRankData.clubName == DFCGM.current.PRIVORAPlayerClub.name
                        && homePageRankData.clubId == DFCGM.current.PRIVORAPlayerClub.id);

        // This early return skips the crown loop, so crowns shown by an earlier call stay as they
        // were.
        if (homePageRankData.rank <= 0)
        {
            rankNumTxt_.text = "";
            rankName_.text = "";
            return;
        }

        // For ranks 1 to 3 the number is blank and the crown at rank minus one is shown instead.
        // For example, rank 2 lights crowns_[1], while rank 5 shows "5" with every crown off.
        rankNumTxt_.text = homePageRankData.rank > 3 ? homePageRankData.rank.ToString() : "";
        for (int i = 0, length = crowns_.Length; i < length; i++)
        {
            crowns_[i].gameObject.SetActive((i + 1) == homePageRankData.rank);
        }
        rankName_.text = (homePageRankData.clubName != null) ? homePageRankData.clubName.ToString() : "" ;

        if (homePageRankData.clubName != null && oneOnOneRankInfoCustom_ != null)
        {
            oneOnOneRankInfoCustom_.LoadRankData(homePageRankData.clubId);
        }
    }

    public void loadingShow(PRIVORAHomePageRankData homePageRankData)
    {
        if (Normal_ != null)
        {
            Normal_.SetActive(true);
        }
        if (Custom1_ != null)
        {
            Custom1_.SetActive(false);
        }
        Star_.SetActive(false);
        Rank_.color = Color.white;
        Name_.color = Color.white;

        // Unlike load, the test is strictly below zero, so a rank of 0 is shown as "0".
        if (homePageRankData.rank < 0)
        {
            Rank_.text = "";
            Name_.text = "";
        }
        else
        {
            Rank_.text = homePageRankData.rank.ToString();
            if(homePageRankData.clubName != null)
            {
                Name_.text = homePageRankData.clubName.ToString();
                if(oneOnOneRankInfo_ != null)
                {
                    oneOnOneRankInfo_.LoadRankData(homePageRankData.clubId);
                }
            }
            else
            {
                Name_.text = "";
            }
        }
    }
}
