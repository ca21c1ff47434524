/*
 * Fills one row of the strength ranking: rank, club name, the para1 value as strength, the club's
 * border and badge, and the rewards for that rank. Rewards are looked up in the club's
 * strengthRankRewardData, which PRIVORAStrengthRankBoard fetches before it creates rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStrengthRankItem : MonoBehaviour
{
    [SerializeField]
    protected Text rank_;//排名
    [SerializeField]
    protected Text name_;//名字
    [SerializeField]
    protected Transform badgeRect_;
    [SerializeField]
    protected GameObject badge_;
    [SerializeField]
    protected Text strength_;//力量
    [SerializeField]
    protected Transform reward_;//奖励
    [SerializeField]
    protected GameObject meBg_;//自己的排名
    [SerializeField]
    protected GameObject otherBg_;//其他人的排名
    [SerializeField]
    protected Button button_;
    protected PRIVORARankData rankData_;
    public void loadData(PRIVORARankData rankData,bool isMe = false)
    {
        // isMe switches between the own-row and other-row backgrounds.
        meBg_.SetActive(isMe);
        otherBg_.SetActive(!isMe);
        rank_.text = rankData.rank.ToString();
        name_.text = rankData.clubName;
        strength_.text = rankData.para1.ToString();
        rankData_ = rankData;
        button_.onClick.AddListener(showLineupClick);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(rankData.clubId, rankData.borderId, rankData.badgeId, badgeRect_, PRIVORAMatchType.None, true, 1f, 1f);
        //加载排名奖励的物品
        UIDFCExtend.PRIVORARemoveAllChildren(reward_);
        var itemGroupItems = DFCGM.current.PRIVORAPlayerClub.GetItemGroupItemByRank(rankData.rank, DFCGM.current.PRIVORAPlayerClub.strengthRankRewardData);
        // A null lookup result leaves the reward area empty.
        if (itemGroupItems != null)
        {
            for (int i = 0,j = itemGroupItems.Length; i < j ; i++)
            {
                var item = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", reward_);
                item.loadData(itemGroupItems[i],true,false);
            }
        }
    }
    private void showLineupClick()
    {
    }
}
