/*
 * Sweep reward panel that fills contentTrans_ with a per-battle item list and a total exp and
 * money row, and opens a ClubLevelUpBoard when the club level rose. loadData reads a
 * SweepMatchWrapper handed over through GM's delivery and compares it with playerClub, while
 * loadTopSpeedAwardsData takes the old values as arguments and loadAwardsData shows items only.
 * consumeEnergy and setRefreshBoard store state that the level-up energy and the confirm click
 * read, so they belong before those paths run.
 */
using SimpleJson;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

///
/// 扫荡奖励
/// 
public class SweepReward : CCMaskBehaviour
{
    #region 字段&属性

    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Button confirmButton_;

    private Item extraItem_;
    /// <summary>
    /// Set by consumeEnergy and multiplied by the sweep count; it stays 0 if that is never called,
    /// so the level-up board then shows the energy unchanged.
    /// </summary>
    private int energy_ = 0;//消耗体力
    /// <summary>
    /// Panel to close along with this one on confirm; it is only acted on when it carries a
    /// GoldenAwardsBoard.
    /// </summary>
    private GameObject needRefreshBoard_;

    #endregion

    #region  对外Unity方法

    ///
    /// Start
    /// 
    void Start()
    {
        confirmButton_.onClick.AddListener(confirmButton_click);
        CMM.current.playSoundEffectBackup2("Audio/commonAward");
    }

    /// <summary>
    /// count is the number of sweeps run and drives both the money adjustment and the energy shown
    /// on a level-up.
    /// </summary>
    public void loadData(int count)
    {
        //锦标赛扫荡回来 调用SweepMatchWrapper   
        SweepMatchWrapper sweepMatchData = GM.current.getDelivery<SweepMatchWrapper>();
        PlayerClubData playerClubData = GM.current.playerClub;
        int resultExp = 0;
        int resultMoney = 0;
        resultExp = sweepMatchData.exp - playerClubData.exp;
        //获得扫荡数量
        int oldSpeepNumber = count;
        // Sweeps covered by mopupItemCount() are left out; e.g. count 5 with 3 held leaves
        // oldSpeepNumber at 2, and 5 or more held leaves 0.
        if (GM.current.playerClub.mopupItemCount() > 0)
        {
            if (GM.current.playerClub.mopupItemCount() >= oldSpeepNumber)
            {
                oldSpeepNumber = 0;
            }
            else
            {
                oldSpeepNumber = count - GM.current.playerClub.mopupItemCount();
            }

        }
        // Each uncovered sweep adds 500 to the money delta, so the 2-sweep case above shows
        // wrapper money minus club money plus 1000.
        resultMoney = sweepMatchData.money + 500 * oldSpeepNumber - playerClubData.money;
        //加载扫荡奖励item
        UIExtend.CCRemoveAllChildren(contentTrans_);
        //加载每场奖励
        SweepRewardItemContent sweepRewardItemContent = CMM.current.ui.show<SweepRewardItemContent>(contentTrans_);
        // The per-battle items are spawned by a coroutine run on this component, so they appear
        // over later frames.
        StartCoroutine(sweepRewardItemContent.loadData(sweepMatchData.sweepGroupArr));
        //加载总奖励
        SweepRewardExpGoldItem sewwpGoldExp = CMM.current.ui.show<SweepRewardExpGoldItem>(contentTrans_);
        ClubLevel[] clubLevels = CCEntityFactory.createBySource<ClubLevel>();
        // A level of -99 falls through to the plain exp difference.
        if (sweepMatchData.level != -99)
        {
            // At the level matching the last table entry's id, the exp gain is shown as 0.
            if (playerClubData.level == clubLevels[clubLevels.Length - 1].id)
            {
                sewwpGoldExp.loadData(0, resultMoney);
            }
            else
            {
                // Cross-level exp is the new level's totalExp minus the old level's totalExp minus
                // old exp plus new exp, indexing the table by level minus 1; e.g. totals 250 and
                // 100, old exp 40 and new exp 10 give 120.
                sewwpGoldExp.loadData(clubLevels[sweepMatchData.level - 1].totalExp - clubLevels[playerClubData.level - 1].totalExp - playerClubData.exp + sweepMatchData.exp, resultMoney);
            }
        }
        else
        {
            sewwpGoldExp.loadData(resultExp, resultMoney);
        }
        if (sweepMatchData.level > playerClubData.level)
        {
            //加载升级弹窗
            ClubLevelUpBoard clubLevelUpBoard = CMM.current.ui.show<ClubLevelUpBoard>(transform);
            // The popup gets the old level and the club energy minus energy_ per sweep; e.g. 60
            // energy, cost 6 and 5 sweeps give 30.
            int resultEnergy = playerClubData.energy - energy_ * count;
            clubLevelUpBoard.loadData(playerClubData.level, resultEnergy);
        }
        // This runs only after every delta above has been taken from playerClub, and clearing the
        // delivery keeps it from being read again.
        if (sweepMatchData != null)
        {
            sweepMatchData.syncToMemory();
            GM.current.clearDelivery();
        }
    }

    /// <summary>
    /// Same layout as loadData, but the old values arrive as arguments, the energy cost uses
    /// wrapper.sweepCount, and there is no mopup adjustment, sync or delivery clear.
    /// </summary>
    public void loadTopSpeedAwardsData(SweepTopSpeedMatchWrapper wrapper, int oldLevel, int oldExp, int oldEnergy, int oldMoney)
    {

        UIExtend.CCRemoveAllChildren(contentTrans_);
        //加载每场奖励
        SweepRewardItemContent sweepRewardItemContent = CMM.current.ui.show<SweepRewardItemContent>(contentTrans_);
        StartCoroutine(sweepRewardItemContent.loadData(wrapper.sweepGroupArr));
        //加载总奖励
        SweepRewardExpGoldItem sewwpGoldExp = CMM.current.ui.show<SweepRewardExpGoldItem>(contentTrans_);
        ClubLevel[] clubLevels = CCEntityFactory.createBySource<ClubLevel>();
        // The -99 check comes first here, ahead of the last-level test and the cross-level
        // formula.
        if (wrapper.level == -99)
        {
            sewwpGoldExp.loadAwardsData(wrapper.exp - oldExp, wrapper.money - oldMoney);
        }
        else if (oldLevel == clubLevels[clubLevels.Length - 1].id)
        {
            sewwpGoldExp.loadAwardsData(0, wrapper.money - oldMoney);
        }
        else
        {
            sewwpGoldExp.loadAwardsData(clubLevels[wrapper.level - 1].totalExp - clubLevels[oldLevel - 1].totalExp - oldExp + wrapper.exp, wrapper.money - oldMoney);
        }

        if (wrapper.level > oldLevel)
        {
            //加载升级弹窗
            ClubLevelUpBoard clubLevelUpBoard = CMM.current.ui.show<ClubLevelUpBoard>(transform);
            int resultEnergy = oldEnergy - energy_ * wrapper.sweepCount;
            clubLevelUpBoard.loadData(oldLevel, resultEnergy);
        }
    }

    public void loadAwardsData(ItemGroup itemGroupStr)
    {
        UIExtend.CCRemoveAllChildren(contentTrans_);
        //加载每场奖励
        SweepRewardItemContent sweepRewardItemContent = CMM.current.ui.show<SweepRewardItemContent>(contentTrans_);
        StartCoroutine(sweepRewardItemContent.loadData(itemGroupStr));
    }

    public void consumeEnergy(int energy)
    {
        energy_ = energy;
    }

    public void setRefreshBoard(GameObject needRefreshBoard)
    {
        needRefreshBoard_ = needRefreshBoard;
    }

    #endregion

    #region  按钮事件

    private void confirmButton_click()
    {
        // A GoldenAwardsBoard is closed and a new one shown through showScale; any other board, or
        // none, only closes this panel.
        if (needRefreshBoard_ != null && needRefreshBoard_.GetComponent<GoldenAwardsBoard>() != null)
        {
            UIExtend.CCClose(needRefreshBoard_.transform, true);
            UIExtend.CCClose(transform, true);
            CMM.current.ui.showScale<GoldenAwardsBoard>();
        }
        else
        {
            UIExtend.CCClose(transform, true);
        }

    }

    #endregion  
}
