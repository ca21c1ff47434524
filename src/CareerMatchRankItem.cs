/*
 * Displays one row of a career ranking and opens that club's lineup when the row is clicked.
 * loadData fills the texts and chooses between a rank number and a crown. The click handler builds
 * an ArenaClub from the stored CareerRankData and passes it to a RankLineupBoard, so loadData must
 * run before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerMatchRankItem : MonoBehaviour
{
    [SerializeField]
    protected Text rankNumberText_;
    [SerializeField]
    protected Text clubNameText_;
    [SerializeField]
    protected Text infoText_;
    [SerializeField]
    protected Image[] crowns_;
    [SerializeField]
    protected Button button_;

    private CareerRankData careerRankData_;
    void Start()
    {
        // The listener is added once, in Start, and reads careerRankData_ at click time, so it
        // always uses the data from the latest loadData call.
        button_.onClick.AddListener(button_click);
    }

    public void loadData(CareerRankData careerRankData)
    {
        careerRankData_ = careerRankData;
        // Every crown is hidden first, so that only the crown matching the current rank can stay
        // visible.
        for(int i=0, length = crowns_.Length;i< length; i++)
        {
            crowns_[i].gameObject.SetActive(false);
        }
        // Fast entries show the pass time formatted as a date and time; every other type shows
        // para1 as a number.
        if (careerRankData.careerTopType == CareerTopType.Fast)
        {
            string text = careerRankData.passTime.ToString("yyyy/MM/dd HH:mm");

            infoText_.text = text;
        }
        else
        {
            infoText_.text = careerRankData.para1.ToString();
        }
        clubNameText_.text = careerRankData.clubName;
        rankNumberText_.text = careerRankData.rank.ToString();
        rankNumberText_.gameObject.SetActive(true);
        // Ranks 1 to 3 hide the number and show the crown at index rank minus one; rank 2, for
        // example, shows crowns_[1]. This needs at least three crowns in the array.
        if (careerRankData.rank == 1)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[0].gameObject.SetActive(true);
        }
        else if (careerRankData.rank == 2)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[1].gameObject.SetActive(true);
        }
        else if (careerRankData.rank == 3)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[2].gameObject.SetActive(true);
        }
    }

    private void button_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        
        // The club is filled from the row's data instead of from a server lookup.
        var tmpClub = new ArenaClub();
        tmpClub.id = careerRankData_.id;
        tmpClub.borderId = careerRankData_.borderId;
        tmpClub.clubName = careerRankData_.clubName;
        tmpClub.badgeId = careerRankData_.badgeId;
        tmpClub.formationId = careerRankData_.lineup.formationId;

        tmpClub.commonAttribute = new CommonAttribute();
        tmpClub.commonAttribute.homeStrength = careerRankData_.lineup.strength;

        tmpClub.cardStartingIds = careerRankData_.lineup.cardStartingIds;
        tmpClub.commonAttribute.jerseyId = careerRankData_.jerseyId;


        tmpClub.captainCardId = careerRankData_.lineup.captainCardId;
        Lineup lineup = careerRankData_.lineup;
        // The lineup fields are copied one by one into a RankLineUpData, and the guest lineup and
        // guest cards then point to these same objects.
        tmpClub.lineup = new RankLineUpData { strength = lineup.strength, captainCardId = lineup.captainCardId, formationId = lineup.formationId, cardStartingIds = lineup.cardStartingIds,
            coachId = lineup.coachId, tmpFormationBuff = lineup.tmpFormationBuff, newTacticsAttackId = lineup.newTacticsAttackId, newTacticsDefendId = lineup.newTacticsDefendId };
        tmpClub.lineupCards = careerRankData_.cards;
        tmpClub.lineupGuest = tmpClub.lineup;
        tmpClub.lineupGuestCards = tmpClub.lineupCards;
        // An empty TotalCards array is passed as the first argument, with the row's cards as the
        // second.
        tmpClub.tmpTotalCardList = GM.current.playerClub.GetEnemyRentTotalCards(new TotalCards[0], careerRankData_.cards);
        tmpClub.commonAttribute.clubLevel = careerRankData_.clubLevel;
        CMM.current.ui.show<RankLineupBoard>().loadData(tmpClub, careerRankData_.cards, false);
    }

}
