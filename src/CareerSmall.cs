/*
 * Table row for a small career stage that lazily resolves its id columns into its parent CareerBig
 * and its reward ItemGroups. careerBig is rebuilt when the cached id no longer matches
 * careerBigId, while the item group caches are never rebuilt. firstItemGroup and specialItemGroup
 * return null when their id is 0. getStars reads this stage's star count from the player club's
 * match-career stars array, indexed by id - 1.
 */
using UnityEngine;

public class CareerSmall : CCTableEnity
{
    [CCTableCol]
    public int careerBigId;
    private CareerBig careerBig_;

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
    public int firstRewardId;
    [CCTableCol]
    public int fullStarRewardId;
    [CCTableCol]
    public int outputId;
    [CCTableCol]
    public int itemGroupId;
    [CCTableCol]
    public int npcTeamId;
    [CCTableCol]
    public string starCondition1;
    [CCTableCol]
    public string starCondition2;
    [CCTableCol]
    public string starCondition3;
    [CCTableCol]
    public int map;
    [CCTableCol]
    public int careerLevel;
    [CCTableCol]
    public int specialRewardId;
    private ItemGroup itemGroup_;
    private ItemGroup firstItemGroup_;
    private ItemGroup specialItemGroup_;

    [CCIgnore]
    public CareerBig careerBig
    {
        get
        {
            // Rebuilds when nothing is cached and careerBigId is nonzero, or when the cache holds
            // another id; with careerBigId 0 and no cache it returns null. && binds tighter than
            // ||, giving these two cases.
            if (careerBig_ == null && careerBigId != 0 || careerBig_ != null && careerBig_.id != careerBigId)
            {
                careerBig_ = CCEntityFactory.create<CareerBig>(careerBigId);
            }
            return careerBig_;
        }
    }
    [CCIgnore]
    public ItemGroup itemGroup
    {
        get
        {
            // No zero check here, unlike the other two groups, so itemGroupId 0 is still passed to
            // the factory.
            if (itemGroup_ == null)
            {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            }
            return itemGroup_;
        }
    }
    [CCIgnore]
    public ItemGroup firstItemGroup
    {
        get
        {
            if (firstRewardId == 0)
            {
                return null;
            }
            if (firstItemGroup_ == null)
            {
                firstItemGroup_ = CCEntityFactory.create<ItemGroup>(firstRewardId);
            }
            return firstItemGroup_;
        }
    }
    [CCIgnore]
    public ItemGroup specialItemGroup
    {
        get
        {
            if (specialRewardId == 0)
            {
                return null;
            }
            if (specialItemGroup_ == null)
            {
                specialItemGroup_ = CCEntityFactory.create<ItemGroup>(specialRewardId);
            }
            return specialItemGroup_;
        }
    }

    public int getStars()
    {
        int[] stars = GM.current.playerClub.matchCareer.stars;
        int count = 0;
        // id 1 reads stars[0]; a null or too short array, e.g. id 5 with 3 entries, gives 0.
        if (stars != null && stars.Length > id - 1)
        {
            count = stars[id - 1];
        }
        return count;
    }
}
