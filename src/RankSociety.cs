/*
 * Displays one society row in a society ranking. loadSocietyData stores its arguments and shows
 * the rank number or a crown, the society icon, a background chosen by position, and a star for
 * the player's own society. It then passes the data to either the my-server or the all-server
 * subview. OnEnable reuses the stored arguments to reload when the player club's refresh flag is
 * set. The watch button opens GuildOtherInfoBoard for the stored society id, but only in my-server
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankSociety : MonoBehaviour
{
    [SerializeField]
    protected Image[] crowns_;
    [SerializeField]
    protected Text rankNumberText_;
    [SerializeField]
    protected Image star_;
    [SerializeField]
    protected Text nameText_;
    [SerializeField]
    protected Image icon_;
    [SerializeField]
    protected Image Bg_;
    [SerializeField]
    protected Image ChampionBg_;
    [SerializeField]
    protected Sprite[] bgGroup_;

    [SerializeField]
    protected Button BtnWatch_;
    [SerializeField]
    protected RankSocietyForMyServer RankSocietyForMyServer_;
    [SerializeField]
    protected RankSocietyForAllServer RankSocietyForAllServer_;
    bool isAllServer_;
    protected SocietyRankData rankData_;
    SocietyPos pos_;

    void Start()
    {
        BtnWatch_.onClick.AddListener(OnWatchClick);
    }

    protected void OnWatchClick()
    {
        if (isAllServer_)
        {
            return;
        }
        GuildOtherInfoBoard gob;
        if (UIExtend.CCFindInParents<RankBoard>(transform) != null)
        {
            gob = CMM.current.ui.show<GuildOtherInfoBoard>();
        }
        else
        {
            gob = CMM.current.ui.show<GuildOtherInfoBoard>();
        }
        // rankData_ must already be loaded; the board is given only the society id.
        gob.LoadData(rankData_.id);
    }

    void OnEnable()
    {
        // The refresh flag is cleared before reloading so only one enabled row takes the refresh;
        // rows whose rankData_ is not loaded yet leave the flag set.
        if (GM.current.playerClub.socieryNeedRefresh && rankData_ != null)
        {
            GM.current.playerClub.socieryNeedRefresh = false;
            loadSocietyData(rankData_,isAllServer_,pos_);
        }
    }


    public void loadSocietyData(SocietyRankData rankData, bool isAllServer = false,SocietyPos pos = SocietyPos.Pos_Normal)
    {
        rankData_ = rankData;
        isAllServer_ = isAllServer;
        pos_ = pos;
        // The number text shows only for ranks above 3. For rank 2 it is hidden and crowns_[1] is
        // shown, as long as pos_ is not zero.
        rankNumberText_.gameObject.SetActive(rankData.rank > 3);
        rankNumberText_.text = rankData.rank.ToString();
        for (int i = 0, crownCount = crowns_.Length; i < crownCount; i++)
        {
            crowns_[i].gameObject.SetActive(i + 1 == rankData.rank&&((int)pos_!=0));
        }
        nameText_.text = rankData.name;
        // The icon entity is looked up with borderId, and its societyResId names the sprite to
        // create.
        SocietyIcons sic = CCEntityFactory.create<SocietyIcons>(rankData.borderId);
        icon_.sprite = CMM.current.ui.createSprite<SocietyIcons>(sic.societyResId);
        ChampionBg_.gameObject.SetActive(pos_ == SocietyPos.Pos_Top);
        // bgGroup_ is indexed by the integer value of pos_, so it needs a sprite for each position
        // value that is used. At value 0 the sprite is still assigned but the background stays
        // hidden.
        Bg_.gameObject.SetActive((int)pos_ != 0); 
        Bg_.sprite = bgGroup_[(int)pos_];

        if (isAllServer)
        {
            // In all-server mode the star needs both the society id and the area id to match the
            // player's; in my-server mode the id alone decides.
            star_.gameObject.SetActive(rankData_.id == GM.current.playerClub.societyId && rankData_.areaId == CMM.current.user.areaId);
        }
        else
        {
            star_.gameObject.SetActive(rankData_.id == GM.current.playerClub.societyId); 
        }
        RankSocietyForMyServer_.gameObject.SetActive(!isAllServer);
        RankSocietyForAllServer_.gameObject.SetActive(isAllServer);
		// activeSelf is read after the lines above set it, so only the subview for the current
		// mode is loaded.
		if(RankSocietyForMyServer_.gameObject.activeSelf)
        {
            RankSocietyForMyServer_.load(rankData,pos_);
        }
		if(RankSocietyForAllServer_.gameObject.activeSelf)
        {
            RankSocietyForAllServer_.load(rankData,pos_);
        }
    }
}
