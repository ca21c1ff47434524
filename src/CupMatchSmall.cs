/*
 * Holds one row of a cup-match stage table, with each column field marked CCTableCol. careerBig
 * and itemGroup load the related CupMatchBig and ItemGroup rows through CCEntityFactory the first
 * time they are read, and keep them in private fields. getStars finds this stage's star count in
 * the player's career star array, using the row's own id to pick the entry.
 */
using System.Security.Cryptography;

//梦境
public class CupMatchSmall : CCTableEnity
{
    //外部关联主表id
    [CCTableCol]
    public int cupMatchBigId;
    CupMatchBig cupMatchBig_;

    //名称
    [CCTableCol]
    public string name;

    [CCIgnore]
    public CupMatchBig careerBig
    {
        get
        {
            // The cached parent is rebuilt when none is cached but an id is set, or when the
            // cached row's id differs from cupMatchBigId, so changing cupMatchBigId yields the
            // matching row; an id of 0 with nothing cached returns null.
            if (cupMatchBig_ == null && cupMatchBigId != 0
                || cupMatchBig_ != null && cupMatchBig_.id != cupMatchBigId)
            {
                cupMatchBig_ = CCEntityFactory.create<CupMatchBig>(cupMatchBigId);
            }

            return cupMatchBig_;
        }
    }

    //消耗体力
    [CCTableCol]
    public int consumeEnergy;

    //徽章id
    [CCTableCol]
    public int badgeId;

    //力量
    [CCTableCol]
    public int strength;

    //备注
    [CCTableCol]
    public string memo;

    //盟友的称号章节id
    [CCTableCol]
    public int honorId1;

    //盟友的称号回合数
    [CCTableCol]
    public int honorNumbers1;

    //杯赛的称号章节id
    [CCTableCol]
    public int honorId2;

    //杯赛的称号回合数
    [CCTableCol]
    public int honorNumbers2;

    //首次通过奖励
    [CCTableCol]
    public int firstRewardId;

    //满星奖励
    [CCTableCol]
    public int fullStarRewardId;

    //产出奖励id
    [CCTableCol]
    public int outputId;

    //道具奖励id
    [CCTableCol]
    public int itemGroupId;

    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // Unlike careerBig, this cache is filled once and never checked against itemGroupId,
            // so a later change of itemGroupId still returns the first ItemGroup.
            if (itemGroup_ == null)
            {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            }

            return itemGroup_;
        }
    }

    //npc球队id
    [CCTableCol]
    public int npcTeamId;

    //地图
    [CCTableCol]
    public int map;

    ItemGroup itemGroup_;

    public int getStars()
    {
        var b = GM.current.playerClub.matchCareer.stars;
        int idx = 0;
        // Stars for row id n sit at index n - 1. With id 3 and a stars array of length 2, the test
        // 2 > 2 fails and 0 is returned; a null array also gives 0.
        if (b != null && b.Length > id - 1)
        {
            idx = (b[id - 1]);
        }
        return idx;
    }

    //三星过关条件1
    [CCTableCol]
    public string starCondition1;

    //三星过关条件2
    [CCTableCol]
    public string starCondition2;

    //三星过关条件3
    [CCTableCol]
    public string starCondition3;
}
