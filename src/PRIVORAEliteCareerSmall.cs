/*
 * Holds one elite career stage row read from a table, with its energy cost, honors, rewards, star
 * conditions and a link to a parent big stage. The linked big stage and item groups are built
 * through PRIVORAEntityFactory on first access and kept in private fields. getStars reads the
 * player's earned stars for this stage from the current club's matchCareer.
 */
using UnityEngine;

public class PRIVORAEliteCareerSmall : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int eliteCareerBigId;
    PRIVORAEliteCareerBig eliteCareerBig_;
    [PRIVORAIgnore]
    public PRIVORAEliteCareerBig careerBig
    {
        get
        {
            // Rebuilds the cached parent when nothing is cached and the id is nonzero, or when the
            // cached one's id no longer matches. For example, after eliteCareerBigId changes from
            // 4 to 7, the next read creates entity 7, while id 0 with nothing cached returns null.
            if (this.eliteCareerBig_ == null ? this.eliteCareerBigId != 0 : this.eliteCareerBig_.id != this.eliteCareerBigId)
            {
                this.eliteCareerBig_ = PRIVORAEntityFactory.create<PRIVORAEliteCareerBig>(this.eliteCareerBigId);
            }
            return this.eliteCareerBig_;
        }
    }
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int consumeEnergy;
    [PRIVORATableCol]
    public int badgeId;
    [PRIVORATableCol]
    public int strength;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int honorId1;
    [PRIVORATableCol]
    public int honorNumbers1;
    [PRIVORATableCol]
    public int honorId2;
    [PRIVORATableCol]
    public int honorNumbers2;
    [PRIVORATableCol]
    public int firstRewardId;
    [PRIVORATableCol]
    public int fullStarRewardId;
    [PRIVORATableCol]
    public int outputId;
    [PRIVORATableCol]
    public int itemGroupId;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            // Filled on the first read and not compared with itemGroupId again, unlike careerBig.
            if (this.itemGroup_ == null) this.itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(this.itemGroupId);
            return this.itemGroup_;
        }
    }
    [PRIVORAIgnore]
    public PRIVORAItemGroup firstItemGroup
    {
        get
        {
            // A firstRewardId of 0 gives null at once and leaves the cache untouched.
            if (this.firstRewardId == 0)
                return null;
            if (this.firstItemGroup_ == null)
                this.firstItemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(this.firstRewardId);
            return this.firstItemGroup_;
        }
    }
    PRIVORAItemGroup itemGroup_;
    PRIVORAItemGroup firstItemGroup_;
    [PRIVORATableCol]
    public int npcTeamId;
    [PRIVORATableCol]
    public int limitTimes;
    [PRIVORATableCol]
    public string starCondition1;
    [PRIVORATableCol]
    public string starCondition2;
    [PRIVORATableCol]
    public string starCondition3;
    [PRIVORATableCol]
    public int map;
    [PRIVORATableCol]
    public int elitecareerlevel;

    public int getStars()
    {
        int[] starList = DFCGM.current.PRIVORAPlayerClub.matchCareer.eliteStars;
        int stars = 0;
        // Stars are stored by stage id minus one, so id 3 reads eliteStars[2]; a list with fewer
        // than id entries gives 0 stars.
        if (starList.Length > this.id - 1)
        {
            stars = starList[this.id - 1];
        }
        return stars;
    }
}
