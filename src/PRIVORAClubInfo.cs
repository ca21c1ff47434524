/*
 * Keeps a club header panel in step with the shared player club data by polling it every frame.
 * Start captures the starting border id, wires the VIP button and shows the blue VIP icon. Update
 * compares cached copies of border, badge, VIP level, level and name with the club's values and
 * rewrites only what changed. Border changes, and a raised rankInfoRefresh flag, reload the border
 * under clubBorderTrans_; name changes and that flag also reload one-on-one rank data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAClubInfo : MonoBehaviour, IDFCRedPoint
{
    [SerializeField]
    Text lv_;
    [SerializeField]
    Text name_;
    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Button vipButton_;

    [SerializeField]
    protected Image vipButtonRedPointImage_;

    [SerializeField]
    Text viplv_;
    [SerializeField]
    protected DFCQQBlueVipIcon qqBlueVipIcon_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Cached values start at -1, so the first Update sees a difference for any non-negative club
    /// value and fills in the text and border.
    /// </summary>
    int badgeId_ = -1;
    int borderId_ = -1;
    int vipLevel = -1;
    int level = -1;
    string clubname = "";
    int id;
    /// <summary>
    /// While true, changeTeamLogo returns at once; it stays true until something sets it back to
    /// false.
    /// </summary>
    bool b_isReadyDoneWithBadge_ = false;
    PRIVORABorderAvter borderAvter;

    void Start()
    {
        vipButtonRedPointImage_.gameObject.SetActive(false);
        // Snapshot read once here and used only by the border-id check at the top of Update.
        id = DFCGM.current.PRIVORAPlayerClub.borderId;
        vipButton_.onClick.AddListener(showVIP);
        qqBlueVipIcon_.Show(DFCGM.current.PRIVORAPlayerClub.blueVipInfo);
    }

    private void OnEnable()
    {
        ShowRedPoint();
    }

    public void ShowRedPoint(bool fromServer = false)
    {
        // Each branch changes the dot only when its shown state disagrees with the club's
        // VipBuyReward state, so repeated calls do no redundant SetActive work.
        if (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.VipBuyReward) && !vipButtonRedPointImage_.gameObject.activeSelf)
        {
            vipButtonRedPointImage_.gameObject.SetActive(true);
        }
        if (!DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.VipBuyReward) && vipButtonRedPointImage_.gameObject.activeSelf)
        {
            vipButtonRedPointImage_.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // If the border id read at Start was below 25, the club's borderId is set to 25 on the first
        // frame. That happens before the comparison below, so the border loads with id 25.
        if (id < 25)
        {
            DFCGM.current.PRIVORAPlayerClub.borderId = 25;
            id = 25;
        }

        // Either id changing reloads the whole border, and both caches are updated first so each
        // change reloads once; for example, a badge change from 3 to 4 with the same border still
        // calls changeBorder.
        if (borderId_ != DFCGM.current.PRIVORAPlayerClub.borderId || badgeId_ != DFCGM.current.PRIVORAPlayerClub.badgeId)
        {
            borderId_ = DFCGM.current.PRIVORAPlayerClub.borderId;
            badgeId_ = DFCGM.current.PRIVORAPlayerClub.badgeId;
            changeBorder();
        }
        if (badgeId_ != DFCGM.current.PRIVORAPlayerClub.badgeId || borderId_ != DFCGM.current.PRIVORAPlayerClub.borderId)
        {
            if (DFCGM.current.PRIVORAPlayerClub.haveGetWorldRankNumDic)
            {
                b_isReadyDoneWithBadge_ = false;
                badgeId_ = DFCGM.current.PRIVORAPlayerClub.badgeId;
                changeTeamLogo();
                borderId_ = DFCGM.current.PRIVORAPlayerClub.borderId;
            }
        }
        if (vipLevel != DFCGM.current.PRIVORAPlayerClub.vipLevel)
        {
            vipLevel = DFCGM.current.PRIVORAPlayerClub.vipLevel;
            viplv_.text = string.Format("VIP{0}", DFCGM.current.PRIVORAPlayerClub.vipLevel);
        }

        if (level != DFCGM.current.PRIVORAPlayerClub.level)
        {
            level = DFCGM.current.PRIVORAPlayerClub.level;
            lv_.text = string.Format("LV.{0}", DFCGM.current.PRIVORAPlayerClub.level);
        }


        if (clubname != DFCGM.current.PRIVORAPlayerClub.name)
        {
            clubname = DFCGM.current.PRIVORAPlayerClub.name;
            name_.text = string.Format("{0}", DFCGM.current.PRIVORAPlayerClub.name);
            if (oneOnOneRankInfo_ != null)
            {
                oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
            }
        }

        // The flag is cleared before reloading, so each time it is raised the border and rank data
        // reload once.
        if (DFCGM.current.PRIVORAPlayerClub.rankInfoRefresh)
        {
            DFCGM.current.PRIVORAPlayerClub.rankInfoRefresh = false;
            changeBorder();
            if (oneOnOneRankInfo_ != null)
            {
                oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
            }
        }
    }

    void showVIP()
    {
        // Opens the recharge board from the given prefab folder and loads its VIP reward page.
        CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/").loadBoard(RechargeBoardType.VIPReward);
    }

    void changeInfo()
    {
        if (DFCGM.current.PRIVORAPlayerClub == null || CMM.current.ui == null)
        {
            return;
        }

        viplv_.text = string.Format("VIP{0}", DFCGM.current.PRIVORAPlayerClub.vipLevel);
        lv_.text = string.Format("LV.{0}", DFCGM.current.PRIVORAPlayerClub.level);
        name_.text = string.Format("{0}", DFCGM.current.PRIVORAPlayerClub.name);
    }

    public void changeTeamLogo()
    {
        // The flag is set before the null check, so later calls return early even if this one
        // loaded nothing. The border reloads only when the club's borderId differs from the cached
        // one, and the cache is updated either way.
        if (b_isReadyDoneWithBadge_ == true)
        {
            return;
        }
        b_isReadyDoneWithBadge_ = true;

        if (DFCGM.current.PRIVORAPlayerClub == null || CMM.current.ui == null)
        {
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub.borderId != borderId_)
        {
            borderAvter = DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, true, 1f, 1f);
        }
        borderId_ = DFCGM.current.PRIVORAPlayerClub.borderId;
    }

    public void changeBorder()
    {
        // Without a club or UI manager nothing loads; otherwise the club's current border and
        // badge load under clubBorderTrans_.
        if (DFCGM.current.PRIVORAPlayerClub == null || CMM.current.ui == null)
        {
            return;
        }

        borderAvter = DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_, PRIVORAMatchType.None, true, 1f, 1f);
    }

}
