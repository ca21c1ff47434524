/*
 * Shows one career stage and its actions: opponent strength, badge, name and memo, three
 * star-condition texts, reward items, energy cost and the player's sweep-item count. loadData
 * fills every widget from a CareerSmall and stores it, along with the SystemSetting row whose
 * values the click handlers later compare against, so it must run before any button is used.
 * Update keeps the sweep count current and reloads the panel once after playerClub.flagOfEnterGame
 * turns true. startGame syncs a match request, builds the NPC opponent and starts team loading;
 * the sweep buttons send a SweepMatchWrapper and open SweepReward.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

//额外奖励物品（闯关赛）
public class CareerSmallMatchBoardItem : DisplayItem
{

}

/// <summary>
/// Panel for a single small career stage; the three listeners are wired in Awake and all read
/// careerSmall_, so they act on whichever stage was loaded last.
/// </summary>
public class CareerSmallMatchBoard : CCMaskBehaviour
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
    protected RectTransform physical_;
    [SerializeField]
    protected GameObject GuideFX_;
    [SerializeField]
    protected Button mopupButton10_;//10连扫按钮
    [SerializeField]
    protected Button mopupButton_;
    [SerializeField]
    protected Text[] starConditions_;
    [SerializeField]
    protected Image mapImage_;
    [SerializeField]
    protected Button rankBoardButton_;
    [SerializeField]
    protected Text selfTotalAbility_;
    /// <summary>
    /// Stage most recently passed to loadData; every handler and coroutine reads its id and
    /// consumeEnergy.
    /// </summary>
    private CareerSmall careerSmall_;
    /// <summary>
    /// Star count from data.getStars(); 0 means the stage has no stars, and 3 is required by one
    /// sweep branch.
    /// </summary>
    private int star_;

    /// <summary>
    /// Row 1 of SystemSetting: value1 hides the ten-sweep button and selects the three-star rule,
    /// value2 allows single sweeps, and value3 unlocks the ten-sweep click.
    /// </summary>
    private SystemSetting systemSetting_;

    /// <summary>
    /// Re-entry guard for startGame; each exit path after it is set resets it to false.
    /// </summary>
    private bool isExe = false;

    private void Awake()
    {
        mopupButton_.onClick.AddListener(mopupGameClick);

        mopupButton10_.onClick.AddListener(mopupGame10TimesClick);
        rankBoardButton_.onClick.AddListener(rankBoardButton_click);
    }

    private void Update()
    {
        // Parses the shown count each frame and rewrites the text only when it differs from the
        // club's current sweep-item count.
        if (Convert.ToInt32(mopupText_.text) != GM.current.playerClub.mopupItemCount())
        {
            mopupText_.text = GM.current.playerClub.mopupItemCount().ToString();
        }
        // Runs at most once per instance, because nothing in this class sets flagOfRefreshData
        // back to true; it needs careerSmall_ already set by an earlier loadData.
        if (GM.current.playerClub.flagOfEnterGame && flagOfRefreshData)
        {
            loadData(careerSmall_);
            flagOfRefreshData = false;
        }
    }

    private bool flagOfRefreshData = true;

    public void loadData(CareerSmall data)
    {
        // Resets to the "not cleared" layout first; the star check further down swaps it when the
        // stage has stars.
        cleanOut_.gameObject.SetActive(false);
        physical_.gameObject.SetActive(true);

        careerSmall_ = data;
        totalAbility_.text = careerSmall_.strength.ToString();
        clubAvatar_.overrideSprite = CMM.current.ui.createSprite<ClubAvatar>(data.badgeId);
        clubName_.text = data.name;
        clubDescription_.text = data.memo;

        // Each condition is "typeId,value": for "2,3" the memo of CareerSmallStarType 2 is
        // formatted with 3 as its {0} argument. starConditions_ needs at least three entries.
        string[] s1 = data.starCondition1.Split(',');
        starConditions_[0].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s1[0])).memo, int.Parse(s1[1]));
        string[] s2 = data.starCondition2.Split(',');
        starConditions_[1].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s2[0])).memo, int.Parse(s2[1]));
        string[] s3 = data.starCondition3.Split(',');
        starConditions_[2].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s3[0])).memo, int.Parse(s3[1]));
        mopupText_.text = GM.current.playerClub.mopupItemCount().ToString();

        star_ = data.getStars();
        // Clears the reward icons left by a previous load so a reload does not duplicate them.
        outputs_.CCRemoveAllChildren();
        for (int i = 0; i < data.itemGroup.groupItems.Length; i++)
        {
            ItemGroupItem itemGroup = data.itemGroup.groupItems[i];
            // Null slots in the group are skipped, so fewer icons than groupItems.Length can
            // appear.
            if (itemGroup == null)
            {
                continue;
            }
            (CMM.current.ui.show(Type.GetType("CareerSmallMatchBoardItem"), outputs_) as DisplayItem).loadData(itemGroup);
        }


        // Any star swaps physical_ for cleanOut_.
        if (star_ > 0)
        {
            cleanOut_.gameObject.SetActive(true);
            physical_.gameObject.SetActive(false);
        }

        systemSetting_ = CCEntityFactory.create<SystemSetting>(1);
        // The ten-sweep button shows only when vipLevel is at least value1.
        if (GM.current.playerClub.vipLevel < systemSetting_.value1)
        {
            mopupButton10_.gameObject.SetActive(false);
        }
        else
        {
            mopupButton10_.gameObject.SetActive(true);
        }

        energy_.text = data.consumeEnergy.ToString();
        GuideFX_.SetActive(false);
        // Uses the ability of lineup 0 for the player's own total.
        selfTotalAbility_.text = GM.current.playerClub.getLineupCardsAbillity(0).ToString();
    }

    protected IEnumerator startGame()
    {
        // A second call while one is running exits here without sound or feedback.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        // Energy is checked on the client before any server call; if the player is short, the
        // exchange board opens and nothing is sent.
        if (careerSmall_.consumeEnergy > GM.current.playerClub.energy)
        {
            isExe = false;
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.show<EnergyExchangeBoard>();
            yield break;
        }
        CareerMatchInputWrapper wrapper = new CareerMatchInputWrapper
        {
            careerSmallId = careerSmall_.id,
            matchType = 1
        };
        // Waits for the server reply; on error the flag is cleared and the coroutine stops, so no
        // delivery or match state is written.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }

        GM.current.setDelivery(wrapper);

        // The stage is re-read by the id carried in the wrapper, not taken from careerSmall_.
        CareerSmall careerSmall = CCEntityFactory.create<CareerSmall>(wrapper.careerSmallId);
        TeamData teamData = new TeamData();
        // Each careerBigId from 1 to 13 maps to its own NPC table type; each branch copies only
        // the jersey and the lineup object.
        if (careerSmall.careerBigId == 1)
        {
            NPCTeamCareer1 npc = CCEntityFactory.create<NPCTeamCareer1>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 2)
        {
            NPCTeamCareer2 npc = CCEntityFactory.create<NPCTeamCareer2>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 3)
        {
            NPCTeamCareer3 npc = CCEntityFactory.create<NPCTeamCareer3>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 4)
        {
            NPCTeamCareer4 npc = CCEntityFactory.create<NPCTeamCareer4>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 5)
        {
            NPCTeamCareer5 npc = CCEntityFactory.create<NPCTeamCareer5>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 6)
        {
            NPCTeamCareer6 npc = CCEntityFactory.create<NPCTeamCareer6>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 7)
        {
            NPCTeamCareer7 npc = CCEntityFactory.create<NPCTeamCareer7>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 8)
        {
            NPCTeamCareer8 npc = CCEntityFactory.create<NPCTeamCareer8>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 9)
        {
            NPCTeamCareer9 npc = CCEntityFactory.create<NPCTeamCareer9>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 10)
        {
            NPCTeamCareer10 npc = CCEntityFactory.create<NPCTeamCareer10>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 11)
        {
            NPCTeamCareer11 npc = CCEntityFactory.create<NPCTeamCareer11>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 12)
        {
            NPCTeamCareer12 npc = CCEntityFactory.create<NPCTeamCareer12>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }
        else if (careerSmall.careerBigId == 13)
        {
            NPCTeamCareer13 npc = CCEntityFactory.create<NPCTeamCareer13>(careerSmall.npcTeamId);
            teamData.jerseyId = npc.jerseyId;
            teamData.lineup = npc;
        }

        // Builds the opponent description: stage name and badge, the NPC jersey and coach, border
        // 0, career match type and no cards.
        TeamDataInfo tdInfo = new TeamDataInfo();
        tdInfo.clubName = careerSmall.name;
        tdInfo.badgeId = careerSmall.badgeId;
        tdInfo.borderId = 0;
        tdInfo.jerseyId = teamData.jerseyId;
        tdInfo.coachId = teamData.lineup.coachId;
        tdInfo.matchType = MatchType.Carrer;
        tdInfo.cards = null;
        tdInfo.lineup = teamData.lineup;

        // Team loading starts as a separate coroutine and is not awaited, so the state below is
        // set right away.
        StartCoroutine(LoadTeamData(tdInfo));

        // Records the career board as the one to return to, and marks the match entry that Update
        // later uses to trigger a refresh.
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "CareerMatchBoard";
        GM.current.playerClub.flagOfEnterGame = true;
        isExe = false;
        // The stage is locked only when its id is not beyond the player's career progress.
        if (careerSmall_.id <= GM.current.playerClub.career)
        {
            GM.current.playerClub.lockCareerSmall = careerSmall_;
        }

    }

    /// <summary>
    /// Two sweep rules: a club whose vipLevel equals value1 needs three stars, and one at value2 or
    /// above needs any star. If neither holds, the click does nothing, with no sound and no
    /// message.
    /// </summary>
    protected void mopupGameClick()
    {
        if (GM.current.playerClub.vipLevel == systemSetting_.value1)
        {
            if (star_ == 3)
            {
                StartCoroutine(mopupGame());
                CMM.current.playSoundEffect("Audio/hitButton");
            }
            else
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "关卡三星或成为VIP可以进行扫荡。");
                CMM.current.playSoundEffect("Audio/waringEffect");
            }
        }

        else if (GM.current.playerClub.vipLevel >= systemSetting_.value2)
        {
            if (star_ > 0)
            {
                StartCoroutine(mopupGame());
                CMM.current.playSoundEffect("Audio/hitButton");
            }
        }


    }

    /// <summary>
    /// Checks sweep items first, then energy. Either shortage plays a warning and opens a board,
    /// and no request is sent.
    /// </summary>
    protected IEnumerator mopupGame()
    {
        int value = careerSmall_.consumeEnergy;

        if (GM.current.playerClub.mopupItemCount() <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            // The tip board is told one sweep was requested.
            CMM.current.ui.show<DiamondSweepTipBorad>(transform).loadData(1, careerSmall_);
            yield break;
        }
        else if (GM.current.playerClub.energy < value)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.show<EnergyExchangeBoard>();
            yield break;
        }
        // Asks the server for one sweep of this stage as a career match.
        SweepMatchWrapper wrapper = new SweepMatchWrapper();
        wrapper.sweepCount = 1;
        wrapper.matchSmallId = careerSmall_.id;
        wrapper.matchType = MatchType.Carrer;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        // The wrapper is delivered before SweepReward is shown, which presumably lets the reward
        // board read the server result.
        GM.current.setDelivery<SweepMatchWrapper>(wrapper);

        SweepReward reward = CMM.current.ui.show<SweepReward>();
        // Passes the per-match cost, then a count of 1.
        reward.consumeEnergy(careerSmall_.consumeEnergy);
        reward.loadData(1);

        yield return new WaitForEndOfFrame();
    }

    protected void mopupGame10TimesClick()
    {
        // Total cost for ten sweeps: a stage costing 6 energy needs 60.
        int value = careerSmall_.consumeEnergy * 10;
        // The VIP check comes first; item and energy checks run only for clubs at or above value3.
        if (GM.current.playerClub.vipLevel < systemSetting_.value3)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, string.Format(l.localize("VIP等级达到{0}级开放此功能！前往充值？"), systemSetting_.value3));
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
        else
        {
            // Needs at least ten sweep items; with 9 the tip board opens for a ten-sweep request.
            if (GM.current.playerClub.mopupItemCount() < 10)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.show<DiamondSweepTipBorad>(transform).loadData(10, careerSmall_);
                return;
            }
            if (GM.current.playerClub.energy < value)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.show<EnergyExchangeBoard>();
                return;
            }
            StartCoroutine(mopupGame10Times());
            CMM.current.playSoundEffect("Audio/hitButton");
        }
    }

    /// <summary>
    /// Makes no checks of its own and relies on mopupGame10TimesClick having passed the VIP, item
    /// and energy tests.
    /// </summary>
    protected IEnumerator mopupGame10Times()
    {
        SweepMatchWrapper wrapper = new SweepMatchWrapper();
        wrapper.sweepCount = 10;
        wrapper.matchSmallId = careerSmall_.id;
        wrapper.matchType = MatchType.Carrer;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        GM.current.setDelivery<SweepMatchWrapper>(wrapper);

        SweepReward reward = CMM.current.ui.show<SweepReward>();

        // As with one sweep, SweepReward gets the single-match cost and the count 10 separately.
        reward.consumeEnergy(careerSmall_.consumeEnergy);
        reward.loadData(10);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Opens the rank board under this panel for the loaded stage as a career match.
    /// </summary>
    private void rankBoardButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<CareerMatchRankBoard>(transform).loadData(careerSmall_.id, MatchType.Carrer);
    }
}
