/*
 * Fills one ranking row from a rank entry. Ranks 1 to 3 get a crown, black text and the champion
 * background. Later ranks get their number, white text and the normal background. Every row also
 * gets the club icon, an own-club star and the reward items.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASocietyWarRankCell : MonoBehaviour
{
    [SerializeField] protected Image[] crowns_;
    [SerializeField] protected Text rankNumTxt;
    [SerializeField] protected Image icon_;
    [SerializeField] protected GameObject star;
    [SerializeField] private RectTransform reward;
    [SerializeField] protected Text societyName;
    [SerializeField] protected Text scoreTxt;
    [SerializeField] protected GameObject Bg_;
    [SerializeField] protected GameObject ChampionBg_;
    
    public void loadData(PRIVORASocietyWarInfo info)
    {
        rankNumTxt.gameObject.SetActive(info.rank>3);
        rankNumTxt.text = info.rank.ToString();              
        
        // Only the crown at index rank−1 is shown; for example, rank 2 lights crowns_[1], and
        // ranks past the array length leave every crown off.
        for(int i=0,cnt=crowns_.Length;i<cnt;++i)
        {
            crowns_[i].gameObject.SetActive(i+1==info.rank);
        }
        
        societyName.color = info.rank > 3 ? Color.white : Color.black;
        societyName.text = info.societyName;
        
        scoreTxt.color = info.rank > 3 ? Color.white : Color.black;
        scoreTxt.text = info.score.ToString();

        PRIVORASocietyIcons socioryicon = PRIVORAEntityFactory.create<PRIVORASocietyIcons> (info.supportClubId);
        
        icon_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(socioryicon.societyResId);

        Bg_.SetActive(info.rank>3);
        ChampionBg_.SetActive(info.rank<=3);

        // 是否是本人球会
        star.SetActive(info.societyId == DFCGM.current.PRIVORAPlayerClub.societyId);
        // 配置奖励
        UIDFCExtend.PRIVORARemoveAllChildren(reward);
        // The container was cleared just above, so items from an earlier call do not pile up; a
        // null reward or an empty group list leaves it empty.
        if(info.reward!=null && info.reward.groupItems.Length!=0)
        {
            for(int i=0,cnt = info.reward.groupItems.Length;i<cnt;++i)
            {
                PRIVORAItemGroupItem item = info.reward.groupItems[i];
                CMM.current.ui.show<PRIVORACupMatchBoardItem>("Prefabs/UI/Rank/",reward).loadData(item,true,false);
            }
        }

    }
}
