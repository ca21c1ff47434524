/*
 * Shows the club level-up board, comparing old and new level, energy, energy limit and card level
 * limit, and decides where confirm leads. Callers set the values through one of the two loadData
 * overloads, and they may also pass an item group, a scene-load flag or young cup info. Start
 * reads those fields once the player club exists and fills the labels from the ClubLevel table.
 * Confirm opens a special confirm board for a pending item group. It then either loads the
 * Community scene behind a loading board or closes the board, and a young cup win shows a speech
 * first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClubLevelUpBoard : CCMaskBehaviour {

    [SerializeField]
    protected Text oldLevel_;
    [SerializeField]
    protected Text nowLevel_;

    [SerializeField]
    protected Text oldEnery_;
    [SerializeField]
    protected Text nowEnery_;

    [SerializeField]
    protected Text oldEneryLimit_;
    [SerializeField]
    protected Text nowEneryLimit_;

    [SerializeField]
    protected Text oldCardLevelLimit_;
    [SerializeField]
    protected Text nowCardLevelLimit_;

    [SerializeField]
    protected Text unlockText_;

    [SerializeField]
    protected Button confirmButton_;

    /// <summary>
    /// Stays 0 unless a loadData overload sets it, yet Start indexes the level table with it minus
    /// one, so it must be at least 1 by then.
    /// </summary>
    int showOldLevel_;
    int oldEnergy_;
    /// <summary>
    /// Start replaces this with the club's level unless isUseSetNowLevel_ is set.
    /// </summary>
    int setNowLevel_;
    /// <summary>
    /// Set only by the simulated overload; then the new level and energy come from the stored
    /// values instead of the club.
    /// </summary>
    bool isUseSetNowLevel_;
    int tmpNowEnergy_;

    private ItemGroup itemGroup_;

    private bool flagOfNeedLoadScene_ = false;

    private YoungCupMatchOutputWrapper youngCupMatchOutputWrapper_;
    private MatchType matchType_;

    IEnumerator Start() {
        confirmButton_.onClick.AddListener(confirmButton_click);

        CMM.current.playSoundEffectBackup2("Audio/clubLevelUp");

        // The club may not exist yet when the board opens, so every read of it waits here one
        // frame at a time.
        while (GM.current.playerClub == null) {
            yield return new WaitForEndOfFrame();
        }

        unlockText_.gameObject.SetActive(false);

        // The table is indexed by level minus one, e.g. level 5 reads clubLevels[4].
        ClubLevel[] clubLevels = CCEntityFactory.createBySource<ClubLevel>();

        //显示老等级
        oldLevel_.text = showOldLevel_.ToString();

        //显示现在等级
        if (isUseSetNowLevel_)
            nowLevel_.text = setNowLevel_.ToString();
        else {
            nowLevel_.text = GM.current.playerClub.level.ToString();
            // Stored so that the limit lookups and the unlock loop below use the club's level too.
            setNowLevel_ = GM.current.playerClub.level;
        }

        //显示老能量
        oldEnery_.text = oldEnergy_.ToString();

        //显示现在能量
        if (isUseSetNowLevel_)
            nowEnery_.text = tmpNowEnergy_.ToString();
        else
            nowEnery_.text = GM.current.playerClub.energy.ToString();

        //显示老能量上限
        oldEneryLimit_.text = clubLevels[showOldLevel_ - 1].energyLimit.ToString();

        //显示现在能量上限
        nowEneryLimit_.text = clubLevels[setNowLevel_ - 1].energyLimit.ToString();

        //显示老星级上限
        oldCardLevelLimit_.text = clubLevels[showOldLevel_ - 1].cardLevelLimit.ToString();

        //显示现在星级上限
        nowCardLevelLimit_.text = clubLevels[setNowLevel_ - 1].cardLevelLimit.ToString();

        //显示解锁情况
        for (int i = 0; i < setNowLevel_ - showOldLevel_; ++i) {
            // Checks each level gained: from 3 to 5 it reads clubLevels[3] and [4], the entries
            // for levels 4 and 5. A function text without a "0" is shown as unlocked, and when
            // several qualify the last one is shown.
            if (!clubLevels[showOldLevel_ + i].function.Contains("0")) {
                unlockText_.gameObject.SetActive(true);
                unlockText_.text = clubLevels[showOldLevel_ + i].function;
            }
        }

        upLevelNoticeReyun(showOldLevel_, setNowLevel_);

        CMM.current.sumitChannelData(UPayGameGloableParams.LEVEL_UP_TAG);
    }

    /// <summary>
    /// In every frame where the last effect name contains closeBoard or hitButton, the level-up
    /// sound is played again.
    /// </summary>
    void Update() {
        //在血条条没完全增长的情况下播放第二次音效
        if (CMM.current.oldSoundEffectName.Contains("closeBoard") || CMM.current.oldSoundEffectName.Contains("hitButton")) {
            CMM.current.playSoundEffect("Audio/clubLevelUp");
        }
    }

    /// <summary>
    /// 熟悉度升级，显示之前的等级和能量
    /// </summary>
    /// <param name="showOldLevel"></param>
    /// <param name="oldEnergy"></param>
    public void loadData(int showOldLevel, int oldEnergy) {
        // An old level of 0 is ignored, leaving every field unchanged.
        if (showOldLevel != 0) {
            showOldLevel_ = showOldLevel;
            oldEnergy_ = oldEnergy;
            setNowLevel_ = GM.current.playerClub.level;
        }
    }

    /// <summary>
    /// 支持模拟升级过程,从老等级的0经验到新等级的经验
    /// </summary>
    /// <param name="tmpNowLevel"></param>
    /// <param name="tmpNowEnergy"></param>
    /// <param name="isUseSetNowLevel"></param>
    public void loadData(int tmpNowLevel, int tmpNowEnergy, bool isUseSetNowLevel) {
        // Acts only when the flag is true: the club's present level and energy become the old
        // values and the passed ones become the new values.
        if (isUseSetNowLevel) {
            isUseSetNowLevel_ = isUseSetNowLevel;
            showOldLevel_ = GM.current.playerClub.level;
            oldEnergy_ = GM.current.playerClub.energy;
            setNowLevel_ = tmpNowLevel;
            tmpNowEnergy_ = tmpNowEnergy;
        }
    }

    public void loadItemGroup(ItemGroup itemGroup) {
        itemGroup_ = itemGroup;
    }

    /// <summary>
    /// 升级上报
    /// </summary>
    /// <param name="oldLevel"></param>
    /// <param name="newLevel"></param>
    private void upLevelNoticeReyun(int oldLevel, int newLevel) {
        int diffVal = newLevel - oldLevel;
        // The body runs once per level gained. The lineup report needs the final level to be
        // exactly 30 and the global flag to be false, and it sets that flag when it sends.
        for (int index = 1; index <= diffVal; index++) {
            //30级上报线上阵型，区别激活激活与留存
            if (newLevel == 30 && !CCGlobalVariable.notifyLineupFormation) {
                CCGlobalVariable.notifyLineupFormation = true;
                GM.current.UpdateLineupDiskData(CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
            }

            string finalCuid = string.Format("{0}_{1}", CMM.current.gameConfig.channelId, CMM.current.getCuid());
        }
    }

    /// <summary>
    /// 是否在确定时载入主场景
    /// </summary>
    /// <param name="loadScene"></param>
    public void loadFlagOfNeedLoadScene(bool loadScene) {
        flagOfNeedLoadScene_ = loadScene;
    }

    /// <summary>
    /// 幼苗杯冠军的点击逻辑
    /// </summary>
    /// <param name="wrapper"></param>
    /// <param name="matchType"></param>
    public void loadYoungCupInfo(YoungCupMatchOutputWrapper wrapper, MatchType matchType) {
        youngCupMatchOutputWrapper_ = wrapper;
        matchType_ = matchType;
    }

    private void confirmButton_click() {
        StartCoroutine(IEconfirmButton_click());
    }

    private IEnumerator IEconfirmButton_click() {
        // A pending item group takes over the scene load: the local flag is cleared and the
        // special confirm board is told to load instead.
        if (itemGroup_ != null) {
            flagOfNeedLoadScene_ = false;

            SpecialConfirmBoard specialConfirmBoard = CMM.current.ui.show<SpecialConfirmBoard>();
            specialConfirmBoard.loadFlagOfNeedLoadScene(true);
            StartCoroutine(specialConfirmBoard.loadData(itemGroup_));
        }

        if (flagOfNeedLoadScene_) {
            CMM.current.ui.show<LoadingBoard>();
            // The loading board is shown first and stays for 0.7 seconds before the lineup reset
            // and the Community scene load.
            yield return new WaitForSeconds(0.7f);

            GM.current.playerClub.resetCardLineup();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        } else {
            // youngCupMatchOutputWrapper_ is dereferenced here, so loadYoungCupInfo must have run.
            // cupYoung of 1 shows the celebration speech and closes the board, and any other value
            // loads the Community scene as the flag path does.
            if (matchType_ == MatchType.YoungCup) {
                // only for congratulations  
                if (youngCupMatchOutputWrapper_.cupYoung == 1) {
                    GuideShowContextSpeak speak = CMM.current.ui.show<GuideShowContextSpeak>();
                    speak.showMessage("Boss太棒啦！我们获得了冠军！接下来是颁奖典礼，让我们尽情庆祝吧！", 596);
                    UIExtend.CCClose(transform, true);
                } else {
                    CMM.current.ui.show<LoadingBoard>();
                    yield return new WaitForSeconds(0.7f);

                    GM.current.playerClub.resetCardLineup();
                    CMM.current.LoadSceneLevel(CMSceneLevel.Community);
                }
            } else {
                UIExtend.CCClose(transform, true);
            }
        }
    }
}
