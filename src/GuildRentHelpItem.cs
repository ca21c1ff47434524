/*
 * Shows one guild rent request: the requester's badge, a line asking for a player of a minimum
 * ability grade and position, and, once someone has helped, the helper's name and lent card. load
 * parses the request's card JSON, fills the text and remembers the requested position and ability.
 * refresh switches the row to its helped state. The help button opens the guild card bag with this
 * row's index, position and ability, so the card chosen there can be lent against this request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//协助租借
public class GuildRentHelpItem : MonoBehaviour
{
    [SerializeField]
    Image avter_;
    [SerializeField]
    Text text_;
    [SerializeField]
    Text text_name;
    [SerializeField]
    Text teamText_;
    [SerializeField]
    Text cardText_;
    [SerializeField]
    Button helpBtn_;
    Button cardBtn_;
    Card card_;
    /// <summary>
    /// Row index passed in by the caller of load and handed on to the card bag board, so its choice
    /// can be tied back to this request.
    /// </summary>
    int Index;
    /// <summary>
    /// Requested position code, set as a side effect of cardPosition during load rather than read
    /// from the request here.
    /// </summary>
    int Position;
    int cardFIFAAbility_;
    // Start is called before the first frame update
    void Start()
    {
        helpBtn_.onClick.AddListener(helpClick);
        cardBtn_ = cardText_.GetComponent<Button>();
        cardBtn_.onClick.AddListener(cardClick);
    }

    /// <summary>
    /// Maps ability grades 2 to 5 to their labels. Any other value, including 0 or 1, yields an
    /// empty string, so the request text then shows nothing inside the coloured tag.
    /// </summary>
    string cardAbility(int a)
    {
        string cardAbility = "";
        if (a == 2)
        {
            cardAbility = "职业";
        }
        if (a == 3)
        {
            cardAbility = "明星";
        }
        if (a == 4)
        {
            cardAbility = "大师";
        }
        if (a == 5)
        {
            cardAbility = "传说";
        }
        return cardAbility;
    }



    string cardPosition(int a)
    {
        string cardPosition = "";
        if (a == 0)
        {
            cardPosition = "任意";
        }
        if (a == 1)
        {
            cardPosition = "前锋";
        }
        if (a == 2)
        {
            cardPosition = "中场";
        }
        if (a == 3)
        {
            cardPosition = "后卫";
        }
        if (a == 4)
        {
            cardPosition = "门将";
        }
        // Stored because helpClick later hands it to the card bag board; this works only because
        // load calls cardPosition while building the request text.
        Position = a;
        return cardPosition;
    }

    public void load(SocietyLeaseInfo societyRentCard, int index)
    {
        teamText_.gameObject.SetActive(false);
        cardText_.gameObject.SetActive(false);
        JsonborrowCardInfo jsonCard = LitJson.JsonMapper.ToObject<JsonborrowCardInfo>(societyRentCard.borrowCardInfo);
        ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(societyRentCard.borrowBadgeId);
        avter_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
        cardFIFAAbility_ = jsonCard.cardAbility;
        string str = string.Format(l.localize("{0}:我需要一名<color=#ff1000ff>{1}</color>级别以上<color=#ff2000ff>{2}</color>位置球员\n{3}"), societyRentCard.borrowName,
              cardAbility(jsonCard.cardAbility), cardPosition(jsonCard.cardPosition), societyRentCard.borrowCard);
        text_.text = str;
        Index = index;
        // Requests with leaseState 1, or made by the player's own club, go through refresh; for
        // all others the helper texts stay hidden, as set at the start of load.
        if (societyRentCard.leaseState == 1 || societyRentCard.borrowClubId == GM.current.playerClub.id)
        {
            refresh(societyRentCard);
        }
    }

    public void refresh(SocietyLeaseInfo societyLeaseInfo)
    {
        // With no lender name yet, the row stays as load left it: helper texts hidden and the help
        // button shown.
        if (societyLeaseInfo.lendName == null)
        {
            return;
        }
        teamText_.text = societyLeaseInfo.lendName + "协助了球员";
        if (societyLeaseInfo.lendCardInfo.Length == 0)
        {
            cardText_.text = "";
            card_ = null;
        }
        else
        {
            cardText_.text = societyLeaseInfo.lendCardInfo[0].name;
            card_ = societyLeaseInfo.lendCardInfo[0];
        }
        teamText_.gameObject.SetActive(true);
        cardText_.gameObject.SetActive(true);
        helpBtn_.gameObject.SetActive(false);
    }

    int getAbilityValue()
    {
        int formationIndex = getLineupFormationIndex();
        Formation formation = CCEntityFactory.create<Formation>(GM.current.playerClub.lineup.formationId);
        //计算换卡后的值
        return card_.getAbilityValueByFormation(formation, formationIndex);
    }

    int getLineupFormationIndex()
    {
        return this.transform.GetSiblingIndex();
    }

    void cardClick()
    {
        LineupCardTip lineupCardTip = CMM.current.ui.show<LineupCardTip>();
    }


    void helpClick()
    {
        if (GM.current.playerClub.societyHelpCount == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("协助次数不足，需要次数回复后才可以协助球员。"), 1.5f);
        }
        if (GM.current.playerClub.societyHelpCount > 0)
        {
            GuildCardBagBoard board = CMM.current.ui.show<GuildCardBagBoard>();
            board.Board = 2;
            board.Index = Index;
            board.load(Position, cardFIFAAbility_);
        }
    }
}
