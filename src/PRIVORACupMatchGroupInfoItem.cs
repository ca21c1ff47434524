/*
 * Fills one row of a cup group standings list from a PRIVORACupMatchGroup and opens that club's
 * card when its border is clicked. load copies the group's fields into the labels, looks up the
 * rank-level name in the PRIVORAQualifyScore bands and draws the club border. Once the group is
 * over, it also marks the row as promoted or masked. The club id is kept in a field that the click
 * handler reads later; showInfo asks the server for the club's card flag and opens the share board
 * only when the flag allows it.
 */
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchGroupInfoItem : MonoBehaviour
{
    [SerializeField]
    protected Text number;
    [SerializeField]
    protected Text name;
    [SerializeField]
    protected RectTransform clubBorderTrans;
    [SerializeField]
    protected Text rank;
    [SerializeField]
    protected Text rankLevel;
    [SerializeField]
    protected Text tactical;
    [SerializeField]
    protected Text mark;
    [SerializeField]
    protected GameObject star;
    [SerializeField]
    protected Button borderButton;
    [SerializeField]
    protected GameObject mask;
    [SerializeField]
    protected GameObject promotion;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    private int clubId;

    /// <summary>
    /// number is the zero-based row index; it is incremented once here, and the 1-based value is
    /// used both for the label and for the promotion check below.
    /// </summary>
    public void load(int number, PRIVORACupMatchGroup cupMatchGroup, bool isOver)
    {
        this.number.text = (++number).ToString();

        name.text = cupMatchGroup.name;
        rank.text = cupMatchGroup.rank.ToString();
        if(oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(cupMatchGroup.clubId);
        }
        int qualifySocre = cupMatchGroup.rankLevel;
        // Picks the band whose lower bound is inclusive and upper bound exclusive: with bands
        // 0–100 and 100–200, a rankLevel of 100 falls in the second band.
        PRIVORAQualifyScore model = PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a => a.integralDown <= qualifySocre && a.integralUp > qualifySocre);
  
        rankLevel.text = model.qualifyingName;
        tactical.text = cupMatchGroup.tactical.ToString();
        mark.text = cupMatchGroup.mark.ToString();

        DFCGM.current.PRIVORAPlayerClub.loadBorder(cupMatchGroup.clubId, cupMatchGroup.borderId, cupMatchGroup.badgeId, 
            clubBorderTrans.transform, PRIVORAMatchType.None, true, 0.6f, 1f);

        if(cupMatchGroup.clubId == DFCGM.current.PRIVORAPlayerClub.id)
        {
            star.SetActive(true);
        }

        // Uses the already incremented position, so rows shown as 1 to 4 get the promotion marker
        // and rows 5 and up get the mask; while the group is not over, both stay hidden.
        if(isOver)
        {
            if(number > 4)
            {
                mask.SetActive(true);
                promotion.SetActive(false);
            }
            else
            {
                mask.SetActive(false);
                promotion.SetActive(true);
            }
        }
        else
        {
            mask.SetActive(false);
            promotion.SetActive(false);
        }

        // Stored for showInfo, which runs later on a click and reads this field instead of the
        // group object.
        clubId = cupMatchGroup.clubId;

        borderButton.onClick.AddListener(iconClick);
    }



    void iconClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper wrapper = new PRIVORAGetVisitingCardFalgWrapper();
        wrapper.visitedClubId = clubId;
        // The flag is only known after this request; on a server error the coroutine ends with
        // nothing shown.
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // The card opens when its flag is 0 (shown) or for the player's own club; otherwise a
        // message shows and nothing opens.
        if (wrapper.visitCardFlag != 0 && DFCGM.current.PRIVORAPlayerClub.id != clubId)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
            yield break;
        }

        PRIVORAShareBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
        board.onLoad(clubId, wrapper.visitCardFlag, wrapper.doubleFlag);
    }
}
