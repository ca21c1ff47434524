/*
 * Shows one society row in a rank list. loadSocietyData stores the data and position and sets the
 * rank number, crowns, name, icon and backgrounds, then fills the my-server panel when it is
 * active. The watch button opens guild details for the row's id. OnEnable reloads the row from the
 * stored data when the player club flags a society refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class PRIVORARankSociety : MonoBehaviour
{
    [SerializeField] protected Image[] crowns_;
    [SerializeField] protected Text rankNumberText_;
    [SerializeField] protected Image star_;
    [SerializeField] protected Text nameText_;
    [SerializeField] protected Image icon_;

    [SerializeField] protected GameObject Bg_;

    [SerializeField] protected GameObject ChampionBg_;


    [SerializeField] protected Button BtnWatch_;

    [SerializeField] protected PRIVORARankSocietyForMyServer RankSocietyForMyServer_;

    [SerializeField] protected PRIVORARankSocietyForAllServer RankSocietyForAllServer_;


  
    private bool isAllServer_ = false;
    protected PRIVORASocietyRankData rankData_;

    private PRIVORASocietyPos pos_;

    void Start()
    {
        BtnWatch_.onClick.AddListener(OnWatchClick);
    }
    protected void OnWatchClick() {
        // While isAllServer_ is true, a tap does nothing.
        if(isAllServer_)return;
        var b=UIDFCExtend.PRIVORAFindInParents<PRIVORARankBoard>(transform);
        PRIVORAGuildOtherInfoBoard board;
        // Inside a PRIVORARankBoard the details board is parented to it; otherwise it opens at the
        // default UI root.
        if(b!=null){
            board=CMM.current.ui.show<PRIVORAGuildOtherInfoBoard>("Prefabs/UI/Guild/",b.transform);
        }else{
            board=CMM.current.ui.show<PRIVORAGuildOtherInfoBoard>("Prefabs/UI/Guild/");
        }
        // This uses the data stored by loadSocietyData, so the row must be loaded before the
        // button is tapped.
        board.LoadData(rankData_.id);
    }
    void OnEnable()
    {
        // The flag is cleared before reloading so only the first enabled row after a change
        // consumes it; the reload reuses the last data and position, so rows that loadSocietyData
        // has not run on yet leave it alone.
        if( DFCGM.current.PRIVORAPlayerClub.socieryNeedRefresh == true && this.rankData_ != null )
        {
            DFCGM.current.PRIVORAPlayerClub.socieryNeedRefresh = false;
            this.loadSocietyData( this.rankData_, this.pos_ );
        }
    }

    public void loadSocietyData( PRIVORASocietyRankData rankData, PRIVORASocietyPos pos = PRIVORASocietyPos.Pos_Normal )
    {
        rankData_ = rankData;
        pos_ = pos;
       
        // The number text only shows for ranks above 3.
        rankNumberText_.gameObject.SetActive( rankData.rank > 3 );
        rankNumberText_.text = rankData.rank.ToString();

        for ( int i = 0, iMax = crowns_.Length; i < iMax; i++ )
        {
            // Crown i shows when i + 1 equals the rank and the position is not Pos_Normal; for
            // example, rank 2 at Pos_Top shows crowns_[1]. Normal rows never show crowns.
            crowns_[i].gameObject.SetActive( ( i + 1 == rankData.rank && pos_ != PRIVORASocietyPos.Pos_Normal ) );
        }


        nameText_.text = rankData.name;

        // The icon comes from the entity built from supportClubId, not from the society id.
        PRIVORASocietyIcons societyIcons = PRIVORAEntityFactory.create<PRIVORASocietyIcons>(rankData.supportClubId);
        icon_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(societyIcons.societyResId);

        ChampionBg_.gameObject.SetActive(pos_ == PRIVORASocietyPos.Pos_Top);
        Bg_.gameObject.SetActive((pos_ != PRIVORASocietyPos.Pos_Normal));
        // The star marks the society the player belongs to.
        star_.gameObject.SetActive( this.rankData_.id == DFCGM.current.PRIVORAPlayerClub.societyId );
        
        // The my-server panel is only filled while it is active; this method does not load the
        // all-server panel.
        if ( this.RankSocietyForMyServer_.gameObject.activeSelf == true )
        {
            this.RankSocietyForMyServer_.load( this.rankData_, this.pos_ );
        }
    }
}
