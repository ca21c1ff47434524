/*
 * Shows the player club's badge inside a border, VIP level, level and name, polling the global
 * player club every frame and rewriting a widget only when its cached copy differs. Start hides
 * the red dot, reads the border id and wires the VIP button to the recharge board. Badge and
 * border redraws go through changeTeamLogo, which Update re-arms per detected change, while
 * changeBorder rebuilds the border on every call.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 *俱乐部的头像与名称的显示，适用于除比赛场景以外的场景的显示
 * 
 * **/ 
public class ClubInfo : MonoBehaviour {
    /// <summary>
    /// These start at -1 or empty, so the first Update writes any club value that differs from
    /// them.
    /// </summary>
    private int badgeId_ = -1;
    private int borderId_ = -1;
    private int vipLevel = -1;
    private int level = -1;
    private string clubname = "";

    [SerializeField] private Text vip_;
    [SerializeField] private Text lv_;
    [SerializeField] private Text name_;
    [SerializeField] protected Transform clubBorderTrans_; // 框父节点
    [SerializeField] protected GameObject clubBorder_; // 头像框
    [SerializeField] protected Button vipButton_;
    [SerializeField] protected Image vipButtonRedPointImage_;

    private int id;
    /// <summary>
    /// Update clears this before calling changeTeamLogo, so later outside calls return early until
    /// Update detects another change.
    /// </summary>
    private bool b_isReadyDoneWithBadge_ = false;

    BorderAvter borderAvter;
    void Start() {
        vipButtonRedPointImage_.gameObject.SetActive(false);
        id = GM.current.playerClub.borderId;
        vipButton_.onClick.AddListener(showVIP);
    }

    void Update() {
        // id is read only once, in Start. If it was below 25, the club border id is set to 25 once.
        if (id < 25) {
            GM.current.playerClub.borderId = 25;
            id = 25;
        }

        if (badgeId_ != GM.current.playerClub.badgeId || borderId_ != GM.current.playerClub.borderId)
        {
            // The cached ids are refreshed only when this flag is true; otherwise the mismatch
            // stays and is rechecked every frame.
            if(GM.current.playerClub.haveGetWorldRankNumDic)//世界杯优先级别最高（不世界杯和世界杯同时存在就用世界杯的）
            {
                b_isReadyDoneWithBadge_ = false;
                badgeId_ = GM.current.playerClub.badgeId;
                changeTeamLogo();

                // Recorded here as well because changeTeamLogo returns before its own assignment
                // when the UI manager is null, and the change would otherwise be retried.
                borderId_ = GM.current.playerClub.borderId;
            }
        }

        //VIPlevel
        if (vipLevel != GM.current.playerClub.vipLevel) {
            vipLevel = GM.current.playerClub.vipLevel;
            vip_.text = string.Format("VIP.{0}", GM.current.playerClub.vipLevel);
        }

        //level
        if (level != GM.current.playerClub.level) {
            level = GM.current.playerClub.level;
            lv_.text = string.Format("LV.{0}", GM.current.playerClub.level);
        }

        //clubname
        if (clubname != GM.current.playerClub.name) {
            clubname = GM.current.playerClub.name;
            name_.text = string.Format("{0}", GM.current.playerClub.name);
        }

        // Each check calls SetActive only when the dot's state disagrees with the global flag, so
        // a steady state costs no calls per frame.
        if(CCGlobalVariable.notifyBuyVipReward && !vipButtonRedPointImage_.gameObject.activeSelf) 
            vipButtonRedPointImage_.gameObject.SetActive(true);
        if(!CCGlobalVariable.notifyBuyVipReward && vipButtonRedPointImage_.gameObject.activeSelf)
            vipButtonRedPointImage_.gameObject.SetActive(false);
    }

    void showVIP() {
        CMM.current.ui.show<RechargeDiamondBoard>().loadBoard(0);
    }

    /// <summary>
    /// Writes all three labels but leaves the cached values alone, so Update's next comparisons are
    /// unaffected.
    /// </summary>
    void changeInfo() {
          if (GM.current.playerClub == null || CMM.current.ui == null) {
              return;
          }

          vip_.text = string.Format("VIP.{0}", GM.current.playerClub.vipLevel);
          lv_.text = string.Format("LV.{0}", GM.current.playerClub.level);
          name_.text = string.Format("{0}", GM.current.playerClub.name);
      }

    public void changeTeamLogo() {
        if(b_isReadyDoneWithBadge_){
            return;
        }
        b_isReadyDoneWithBadge_ = true;
        
        if (GM.current.playerClub == null || CMM.current.ui == null) {
            return;
        }

        // Called from Update, borderId_ still holds the old id here, so only a border change
        // rebuilds: cached 25 and club 30 destroys the frame and loads "Prefabs/Border/30", while
        // a badge-only change reuses it.
        if (GM.current.playerClub.borderId != borderId_) {
            Destroy(clubBorder_);
            var border_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
            clubBorder_ = Instantiate(border_);
            clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        }

        // The border prefab needs a BorderAvter component.
        borderAvter = clubBorder_.GetComponent<BorderAvter>();
        
        borderId_ = GM.current.playerClub.borderId;

        borderAvter.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        borderAvter.loadWorldRank(-99,-99);
    }

    // 换框用这种方法进行
    public void changeBorder() {
        if (GM.current.playerClub == null || CMM.current.ui == null) {
            return;
        }

        Destroy(clubBorder_);
        var borderTmp_ = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorder_ = Instantiate(borderTmp_);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);

        borderAvter = clubBorder_.GetComponent<BorderAvter>();

        // This leaves badgeId_ and borderId_ untouched, so Update's comparison still decides
        // whether changeTeamLogo runs afterwards.
        borderAvter.load(GM.current.playerClub.badgeId, MatchType.None, true, false, true);
        borderAvter.loadWorldRank(-99,-99);
    }
}
