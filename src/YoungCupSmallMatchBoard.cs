/*
 * Displays one youth cup small match and starts it. Start wires the button to close this board and
 * hand control to the parent YoungCupMatchBoard only when needGuide(2603) is true; otherwise it
 * shows the GuideStep2_603 guide. loadData stores the match and the parent board, then fills the
 * texts, stars and output list. startGame guards itself with isExe and checks energy. It then
 * sends the match request, records the delivery, reports guide progress and builds the team info
 * passed to LoadTeamData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class YoungCupSmallMatchBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text totalAbility_;
	[SerializeField]
	protected Image clubAvatar_;
	[SerializeField]
    protected Text clubName_;
	[SerializeField]
    protected Text clubDescription_;
	[SerializeField]
    protected StarPanel stars_;
	[SerializeField]
    protected Text mopupText_;
	[SerializeField]
    protected Text energy_;
    [SerializeField]
    protected RectTransform outputs_;
    [SerializeField]
    protected RectTransform cleanOut_;
    [SerializeField]
    protected GameObject GuideFX_;
    [SerializeField]
    protected Button button_;
    /// <summary>
    /// This attribute applies to selfTotalAbility_ below; the blank line does not detach it.
    /// </summary>
    [SerializeField]

    protected Text selfTotalAbility_;

    private CupMatchSmall cupMatchSmall_;
    [SerializeField]
    protected Image mapImage_;
    private YoungCupMatchBoard youngCupMatchBoard_;
    /// <summary>
    /// Re-entry guard for startGame. It is set on entry and cleared on the energy, server-error and
    /// success paths, so a second call made while a request is pending returns at once.
    /// </summary>
    private bool isExe;

    void Start()
    {   

        if(GM.current.playerClub.needGuide(2603))
        {
            button_.onClick.AddListener(OpenUIDepeh);
        }
        else
        {
            CMM.current.ui.show<GuideStep2_603>();
        }
    }
    void OpenUIDepeh()
    {
        UIExtend.CCClose(transform, true);
        // Skipped when loadData stored no parent board.
        if (youngCupMatchBoard_)
        {
            youngCupMatchBoard_.OpenUIDepeh();
        }
    }
    public void loadData(CupMatchSmall data, YoungCupMatchBoard youngCupMatchBoard)
    {
        youngCupMatchBoard_ = youngCupMatchBoard;
        cleanOut_.gameObject.SetActive(false);
        cupMatchSmall_ = data;

        totalAbility_.text = cupMatchSmall_.strength.ToString();
        clubAvatar_.overrideSprite = CMM.current.ui.createSprite<ClubAvatar>(data.badgeId);
        clubName_.text = data.name;
        clubDescription_.text = data.memo;

        mopupText_.text = GM.current.playerClub.mopupItemCount().ToString();

        int star = data.getStars();
        stars_.setStar(star);

        // Clears earlier entries so reloading the board does not stack duplicates.
        UIExtend.CCRemoveAllChildren(outputs_);
        for (int i = 0, imax = data.itemGroup.groupItems.Length; i < imax; ++i)
        {
            var groupItem = data.itemGroup.groupItems[i];
            // Null group entries are skipped, so the list can hold fewer entries than
            // groupItems.Length.
            if (groupItem != null)
            {
                var item = CMM.current.ui.show(typeof(YoungCupSmallMatchBoardItem), outputs_) as YoungCupSmallMatchBoardItem;

                item.loadData(groupItem);
            }
        }

        energy_.text = data.consumeEnergy.ToString();
        selfTotalAbility_.text = GM.current.playerClub.getLineupCardsAbillity(FixedPosition.Any).ToString();
    }
    protected IEnumerator startGame()
    {
        if( isExe )
        {
            yield break;
        }

        isExe = true;

        CMM.current.playSoundEffect("Audio/hitButton");

        // Equal energy is enough: with consumeEnergy 6, energy 6 proceeds, while energy 5 plays
        // the warning and opens the energy exchange board.
        if(cupMatchSmall_.consumeEnergy > GM.current.playerClub.energy)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExe = false;
            CMM.current.ui.show<EnergyExchangeBoard>();
            yield break;
        }

        YoungCupMatchWrapper wrapper = new YoungCupMatchWrapper
        {
            careerSmallId = cupMatchSmall_.id,
            matchType = (int)MatchType.YoungCup,
        };

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }

        GM.current.setDelivery(wrapper);

        // Only cupYoung values 0, 1 and 2 report a guide task, each with its own text, and only
        // while getResetState is false; any other value sends nothing.
        if (GM.current.playerClub.cupYoung == 0)
        {
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("青年邀请赛，点击挑战");
            }
        }
        else if (GM.current.playerClub.cupYoung == 1)
        {
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("青年邀请赛第二场挑战");
            }
        }
        else if (GM.current.playerClub.cupYoung == 2)
        {
            if (!GM.current.playerClub.getResetState())
            {
                GM.current.SendGuideTaskId("青年邀请赛第三场挑战");
            }
        }
        // The match is recreated from its id, and its npcTeamId gives the NPC team whose jersey,
        // coach and lineup fill the team info; cards stay null and borderId is fixed at 1.
        var cupMatchSmall = CCEntityFactory.create<CupMatchSmall>(cupMatchSmall_.id);
        NPCTeamYoungCup npc = CCEntityFactory.create<NPCTeamYoungCup>(cupMatchSmall.npcTeamId);
        TeamDataInfo mydatainfo = new TeamDataInfo()
        {
            clubName = cupMatchSmall.name,
            badgeId = cupMatchSmall.badgeId,
            borderId = 1,
            jerseyId = npc.jerseyId,
			coachId = npc.coachId,
            matchType = MatchType.YoungCup,
            cards = null,
            lineup = npc,
        };
        StartCoroutine(LoadTeamData(mydatainfo));
        // Cleared right after LoadTeamData is started, not when that coroutine finishes.
        isExe = false;

        yield return new WaitForEndOfFrame();
    }
}
