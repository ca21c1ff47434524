/*
 * Shows one guild member row. loadData fills the name, level, highest value, contribution percent,
 * world rank and job title. It also adds a club border with badge and rank, and marks the row with
 * a star when it is the player's own club. Clicking the row fetches the member's club info by id
 * and opens the share board with an ArenaClub built from it. GuildMemberViewItem extends this row
 * with management and online-status data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using IFix.Core;		

public class GuildMemberItem : MonoBehaviour {
    [SerializeField]
    protected Text MemberNameText_;
    [SerializeField]
    protected Text ClubLvlText_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text CombatText_;
    [SerializeField]
    protected Text JobText_;
    [SerializeField]
    protected Text contributeText_; 
    [SerializeField]
    protected Text RankText_;
    [SerializeField]
    protected Button ItemButton_;
    [SerializeField]
    protected GameObject Star_;

    /// <summary>
    /// Assigned only by the subclass's manage click.
    /// </summary>
    protected GuildInfoBoard guildInfoBoard_;
    /// <summary>
    /// Last member loaded; the click coroutine reads its id, name, border and badge.
    /// </summary>
    protected SocietyClub societyClub_;
    private BorderAvter borderAvter;
    /// <summary>
    /// Indexed by privilege id minus one, so id 1 gives the first title and id 4 the last.
    /// </summary>
    protected string[] jobs = new string[] {
        "会长",
        "副会长",
        "会员",
        "新人",
    };

    void Awake()
    {
        this.ItemButton_.onClick.AddListener(this.click);

    }

    
    /// <summary>
    /// The texts and the border fall back to the stored member when societyClub is null.
    /// </summary>
    public virtual void loadData(SocietyClub societyClub, int maxWeekDiamond = 0) {
        if (null != societyClub)
        {
            societyClub_ = societyClub;
        }

        MemberNameText_.text = societyClub_.name;
        ClubLvlText_.text = societyClub_.level.ToString();
        CombatText_.text = societyClub_.highest.ToString();
        contributeText_.text = string.Format("{0}%", societyClub_.allSocietySumPercent);

        RankText_.text = societyClub_.worldRank.ToString();
        // The privilege id is cast to ushort first. Only 1 to 4 change JobText_; any other value
        // leaves the earlier text in place.
        int tempJobType = (ushort)societyClub_.societyPrivilegeId;
        if (tempJobType > 0 && tempJobType <= 4) {
            JobText_.text = jobs[tempJobType-1];
        }
        // Area id -99 here, as for the player's own side elsewhere.
        GameObject objClubBorder = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/"+GM.current.playerClub.GetBorderId(societyClub_.borderId, societyClub_.id, -99));
        // Each loadData call adds another border instance under clubBorderTrans_; borderAvter
        // points at the newest.
        clubBorder_ = Instantiate(objClubBorder);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);

        borderAvter =  clubBorder_.GetComponent<BorderAvter>();
        borderAvter.load((ushort)societyClub_.badgeId,MatchType.None,false,true,true);
        borderAvter.loadWorldRank(societyClub_.id, -99);

        // The star marks only the row for the player's own club.
        Star_.gameObject.SetActive(societyClub_.id == GM.current.playerClub.id);
    }

    protected void click() {
        StartCoroutine(OnClick());
    }

    IEnumerator OnClick() {
        GetSocietyClubInfoByIdWrapper wp = new GetSocietyClubInfoByIdWrapper();
        wp.societyClubId = societyClub_.id;
        yield return StartCoroutine(wp.sync());

        if (wp.hasServerError) {
            yield break;
        }
        
        wp.syncToMemory();

        // Name, border and badge come from the stored member. Lineup and attributes come from the
        // fetched info, and the area comes from the current user.
        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = societyClub_.id;
        arenaClub.borderId = societyClub_.borderId;
        arenaClub.clubName = societyClub_.name;
        arenaClub.badgeId = societyClub_.badgeId;
        arenaClub.commonAttribute = wp.commonAttribute;
        arenaClub.tmpTotalCardList = wp.tmpTotalCardList;
        arenaClub.lineup = wp.lineup;
        arenaClub.lineupGuest = wp.lineupGuest;
        arenaClub.lineupGuestCards = wp.lineupGuestCards;
        arenaClub.lineupCards = wp.lineupCards;
        arenaClub.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, wp.lineupCards);
    }
}
