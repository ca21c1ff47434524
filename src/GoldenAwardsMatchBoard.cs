/*
 * Match preview panel for one golden awards opponent: it shows both sides' strength, crest and
 * description, and offers start match and sweep. loadData stores the team and same-country count,
 * and setParentBoard stores the owning board used by sweep and back. Starting syncs a
 * GoldenAwardsMatchWrapper with the server, records the team on the player club, builds the
 * opponent's TeamDataInfo and hands the wrapper on through setDelivery. Sweeping checks diamonds,
 * confirms with the expected gold range, then syncs a sweep wrapper and shows rewards. isExe and
 * mopupGameClick keep each coroutine from running twice at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using IFix;
using GFDataCenter;
public class GoldenAwardsMatchBoard : CCMaskBehaviour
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
    protected Image mapImage_;
    [SerializeField]
    protected Button startGameButton_;
    [SerializeField]
    protected Button mopupButton_;

    [SerializeField]
    protected Button backButton;

    /// <summary>
    /// descs[0] is used as a format string taking cost, minimum gold and maximum gold; literal "\n"
    /// sequences in it become line breaks.
    /// </summary>
    [SerializeField]
    protected string[] descs;

    [SerializeField]
    protected Text selfTotalAbility_;

    private GoldenAwardsTeam goldenAwardsTeam_;
    /// <summary>
    /// Values 1 to 3 select moneyFactor1 to moneyFactor3 in the sweep dialog; any other value
    /// leaves the factor at 1.
    /// </summary>
    private int sameCountryCount_ = 0;
    private GoldenAwardsBoard goldenAwardsBoard_;
    private bool isExe = false;
    private bool mopupGameClick = false;

    // Use this for initialization
    void Start()
    {
        startGameButton_.onClick.AddListener(startGame);
        mopupButton_.onClick.AddListener(mopupButton_click);
        backButton.onClick.AddListener(() => OpenFX());
    }

    /// <summary>
    /// 战术装载数据
    /// 传入：球队
    /// </summary>
    /// <param name="goldenAwardsTeam">Golden awards team.</param>
    public void loadData(GoldenAwardsTeam goldenAwardsTeam, int sameCountryCount)
    {
        goldenAwardsTeam_ = goldenAwardsTeam;
        sameCountryCount_ = sameCountryCount;
        totalAbility_.text = goldenAwardsTeam.strength.ToString();
        clubAvatar_.sprite = CMM.current.ui.createSprite<CardCountry>(goldenAwardsTeam.resId);
        clubName_.text = goldenAwardsTeam.name;
        clubDescription_.text = goldenAwardsTeam.memoInfo;
        // The player's own strength is taken from lineup 0.
        selfTotalAbility_.text = GM.current.playerClub.getLineupCardsAbillity(0).ToString();
    }
    public void setParentBoard(GoldenAwardsBoard goldenAwardsBoard)
    {
        goldenAwardsBoard_ = goldenAwardsBoard;
    }

    /// <summary>
    /// 开始比赛
    /// </summary>
    void startGame()
    {
        StartCoroutine(OnStartGame());
        CMM.current.playSoundEffect("Audio/hitButton");        

    }
    IEnumerator OnStartGame()
    {
        // A second tap while a start is in progress ends at once.
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        // These club fields are set before the server sync and stay set even if the sync fails.
        GM.current.playerClub.goldenAwardsTeam = goldenAwardsTeam_;
        GM.current.playerClub.goldenAwardsSameCountryCount = sameCountryCount_;
        int goldenAwardsLineupId = -1;
        LineupType lineupType = LineupType.LineupGoldenAwardsMatch;
        if (goldenAwardsLineupId == -1 && lineupType != LineupType.LineupGoldenAwardsMatch)
        {
            isExe = false;
            yield break;
        }
        if (lineupType == LineupType.LineupGoldenAwardsMatch)
        {
            GoldenAwardsMatchWrapper wrapper = new GoldenAwardsMatchWrapper();
            wrapper.goldenAwardsTeamId = goldenAwardsTeam_.id;
            yield return StartCoroutine(wrapper.sync());
            // On a server error the flag is cleared so the start button works again.
            if (wrapper.hasServerError)
            {
                isExe = false;
                yield break;
            }
            wrapper.syncToMemory();
            // Integer division picks the lineup table by club level in bands of ten: level 27
            // gives "NPCTeamGoldenAwards2", level 9 gives "NPCTeamGoldenAwards0".
            string goldenAwardsLineupName = "NPCTeamGoldenAwards" + (GM.current.playerClub.level / 10);
            NPCTeamGoldenAwards npcTeam = CCEntityFactory.createByName<NPCTeamGoldenAwards>(goldenAwardsTeam_.teamId, goldenAwardsLineupName);
            CardJersey jersey = CCEntityFactory.create<CardJersey>(npcTeam.jerseyId);
            TeamDataInfo teamDataInfo = new TeamDataInfo();
            teamDataInfo.clubName = goldenAwardsTeam_.name;
            teamDataInfo.badgeId = jersey.badgeId;
            teamDataInfo.borderId = 1;
            teamDataInfo.jerseyId = npcTeam.jerseyId;
            teamDataInfo.coachId = npcTeam.coachId;
            teamDataInfo.matchType = MatchType.GoldenAwards;
            teamDataInfo.cards = null;
            teamDataInfo.lineup = npcTeam;
            // Started as its own coroutine and not awaited, so the delivery and flag reset run
            // straight away.
            StartCoroutine(LoadTeamData(teamDataInfo));
            GM.current.setDelivery<GoldenAwardsMatchWrapper>(wrapper);
            isExe = false;
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    void mopupButton_click()
    {
        // The rate row comes from the club's goldenAwardsRoteId; if none is found, the click does
        // nothing.
        GoldenRote goldenRote = CCEntityFactory.create<GoldenRote>(GM.current.playerClub.goldenAwardsRoteId);
        if (goldenRote != null)
        {
            // A cost equal to the current diamonds is allowed.
            if (goldenRote.mopupCost > GM.current.playerClub.diamond)
            {
                CMM.current.playSoundEffect("Audio/waringEffect");
                CMM.current.ui.showSingletonMessage(l.localize("钻石不足！"), 1.5f);
            }
            else
            {
                float moneyFactor = 1;
                // Example: with count 2, minGolden 100, rote 1.5 and moneyFactor2 2, the dialog
                // shows a minimum of 300.
                if (sameCountryCount_ == 1)
                {
                    moneyFactor = goldenAwardsTeam_.moneyFactor1;
                }
                else if (sameCountryCount_ == 2)
                {
                    moneyFactor = goldenAwardsTeam_.moneyFactor2;
                }
                else if (sameCountryCount_ == 3)
                {
                    moneyFactor = goldenAwardsTeam_.moneyFactor3;
                }
                string msg = string.Format(descs[0].Replace("\\n", "\n"), goldenRote.mopupCost, goldenRote.minGolden * goldenRote.rote * moneyFactor, goldenRote.maxGolden * goldenRote.rote * moneyFactor);
                CMM.current.playSoundEffect("Audio/hitButton");
                ControllableConfirmBoard board = CMM.current.ui.show<ControllableConfirmBoard>("Prefabs/UI/DynamicReading/", l.localize(msg), "");
                // The confirm board is passed to the coroutine so it can be closed when the sweep
                // ends.
                board.OnConfirm = () =>
                    {
                        StartCoroutine(mopupGame(board));
                    };
            }
        }
    }

    protected IEnumerator mopupGame(ControllableConfirmBoard board)
    {
        // Guards against the confirm being accepted twice while a sweep is still syncing.
        if (mopupGameClick)
            yield break;
        mopupGameClick = true;
        GoldenAwardsSweepMatchWrapper wrapper = new GoldenAwardsSweepMatchWrapper();
        wrapper.goldenAwardsTeamId = goldenAwardsTeam_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            mopupGameClick = false;
            // On error only the confirm closes; this panel stays open.
            UIExtend.CCClose(board.gameObject.transform);
            yield break;
        }
        wrapper.syncToMemory();
        // After a sweep the parent board's lineup entry button is turned off.
        goldenAwardsBoard_.SetEnterLineupButtonClickState(false);
        // Rewards are shown only when the server returned an item group string; the parent board
        // is passed so it can be refreshed.
        if (wrapper.itemGroupStr != null)
        {
            var sweepRewardBoard = CMM.current.ui.show<SweepReward>();
            sweepRewardBoard.loadAwardsData(wrapper.itemGroupStr);
            sweepRewardBoard.setRefreshBoard(goldenAwardsBoard_.gameObject);
        }
        
        // Waits one frame before closing both the confirm and this panel.
        yield return new WaitForEndOfFrame();
        mopupGameClick = false;
        UIExtend.CCClose(board.gameObject.transform);
        UIExtend.CCClose(this.transform);
    }
    void OpenFX()
    {
        // Unity's bool check is false when no board was set or it has been destroyed; the board's
        // own isOpen and FXCount are passed back unchanged.
        if (goldenAwardsBoard_)
        {
            goldenAwardsBoard_.OnOrOffBackFx(true, goldenAwardsBoard_.isOpen, goldenAwardsBoard_.FXCount);
        }

    }
}
