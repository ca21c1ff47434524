/// <summary>
/// Table row for one elite-career stage, with lazily created links to its chapter and reward item
/// groups and a lookup of the player's stars on it. Each linked object is built through
/// CCEntityFactory.create by id on first access and cached in a private field. The chapter link is
/// rebuilt whenever eliteCareerBigId no longer matches the cached one.
/// </summary>
public class EliteCareerSmall : CCTableEnity
{
    [CCTableCol]
    public int eliteCareerBigId;

    private EliteCareerBig eliteCareerBig_;

    [CCIgnore]
    public EliteCareerBig careerBig {
        get {
            // Builds when nothing is cached and the id is nonzero, or when the cached chapter's id
            // differs; with id 0 and nothing cached, null is returned.
            if (eliteCareerBig_ == null && eliteCareerBigId != 0 || eliteCareerBig_ != null && eliteCareerBig_.id != eliteCareerBigId) {
                eliteCareerBig_ = CCEntityFactory.create<EliteCareerBig> (eliteCareerBigId);

            }
            return eliteCareerBig_;
        }
    }

    [CCTableCol]
    public string name;

    [CCTableCol]
    public int consumeEnergy;

    [CCTableCol]
    public int badgeId;

    [CCTableCol]
    public int strength;

    [CCTableCol]
    public string memo;

    [CCTableCol]
    public int honorId1;

    [CCTableCol]
    public int honorNumbers1;

    [CCTableCol]
    public int honorId2;

    [CCTableCol]
    public int honorNumbers2;

    [CCTableCol]
    public int firstRewardId; //首通奖励物品组id

    [CCTableCol]
    public int fullStarRewardId; //满星奖励物品组id

    [CCTableCol]
    public int outputId; //关卡产出。活动id

    [CCTableCol]
    public int itemGroupId; //正常掉落物品组id

    private ItemGroup itemGroup_;

    [CCIgnore]
    public ItemGroup itemGroup {
        get {
            // There is no zero check here, unlike firstItemGroup, and the cached group is kept
            // even if itemGroupId changes.
            if (itemGroup_ == null) {
                itemGroup_ = CCEntityFactory.create<ItemGroup> (itemGroupId);
            }

            return itemGroup_;
        }
    }

    private ItemGroup firstItemGroup_;

    [CCIgnore]
    public ItemGroup firstItemGroup {
        get {
            // A zero firstRewardId returns null without using or filling the cache.
            if (firstRewardId == 0) {
                return null;
            }
            if (firstItemGroup_ == null) {
                firstItemGroup_ = CCEntityFactory.create<ItemGroup> (firstRewardId);
            }

            return firstItemGroup_;
        }
    }

    public int getStars ()
    {
        var c = GM.current.playerClub.matchCareer.eliteStars;
        int ret = 0;
        // Stage id n reads eliteStars[n - 1], so id 3 reads index 2; if the array is too short for
        // that index, the result is 0 stars.
        if (c.Length > id - 1)
            ret = c [id - 1];
        return ret;
    }

    [CCTableCol]
    public int npcTeamId; //对方球队ID

    [CCTableCol]
    public int limitTimes; //最大通关次数

    [CCTableCol]
    public string starCondition1; //评分二级

    [CCTableCol]
    public string starCondition2; //评分三级

    [CCTableCol]
    public string starCondition3;

    [CCTableCol]
    public int map; //地图

    [CCTableCol]
    public int elitecareerlevel; //解锁的等级
}
