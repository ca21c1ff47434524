/*
 * Describes one career stage row and lazily loads the rows it refers to: its parent
 * PRIVORACareerBig and the item groups for output, first and special rewards. getStars reads the
 * player's star count for this stage from the current club's career record, indexed by the stage
 * id.
 */
using UnityEngine;

public class PRIVORACareerSmall : PRIVORATableEnity {

    [PRIVORATableCol]
    public int careerBigId;
    private PRIVORACareerBig careerBig_;
    [PRIVORAIgnore]
    public PRIVORACareerBig careerBig {
        get {
            // Loads on first read and reloads whenever careerBigId no longer matches the cached
            // row's id; with nothing cached and an id of 0 it returns null.
            if ((this.careerBig_ == null && this.careerBigId != 0) || (this.careerBig_ != null && this.careerBig_.id != this.careerBigId)) {
                this.careerBig_ = PRIVORAEntityFactory.create <PRIVORACareerBig> (this.careerBigId);
            }
            return this.careerBig_;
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
    private PRIVORAItemGroup itemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup {
        get {
            // Loads the group for itemGroupId on first read and caches it.
            if (itemGroup_ == null) {
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(itemGroupId);
            }
            return itemGroup_;
        }
    }
    [PRIVORATableCol]
    public int npcTeamId;
    [PRIVORATableCol]
    public string starCondition1;
    [PRIVORATableCol]
    public string starCondition2;
    [PRIVORATableCol]
    public string starCondition3;

    [PRIVORATableCol]
    public int map;

    private PRIVORAItemGroup firstItemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup firstItemGroup {
        get {
            // A zero firstRewardId means no first reward: null is returned and nothing is cached.
            if (this.firstRewardId == 0) { return null; }
            if (this.firstItemGroup_ == null) {
            this.firstItemGroup_ = PRIVORAEntityFactory.create <PRIVORAItemGroup> (this.firstRewardId);
            }
            return this.firstItemGroup_;
        }
    }

    [PRIVORATableCol]
    public int careerLevel;

    [PRIVORATableCol]
    public int specialRewardId;

    private PRIVORAItemGroup specialItemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup specialItemGroup {
        get {
            // Same rule as firstItemGroup: a zero specialRewardId returns null without caching.
            if (this.specialRewardId == 0) {
                return null;
            }
            if (this.specialItemGroup_ == null) {
                this.specialItemGroup_ = PRIVORAEntityFactory.create <PRIVORAItemGroup> (this.specialRewardId);
            }
            return this.specialItemGroup_;
        }
    }

    /// <summary>
    /// Stars are stored per stage in an array indexed by id − 1, so stage id 3 reads stars[2]. A
    /// null array or one too short for this id gives 0.
    /// </summary>
    public int getStars() {
        var stars = DFCGM.current.PRIVORAPlayerClub.matchCareer.stars;
        int result = 0;
        if (stars != null && stars.Length > id - 1) {
            result = stars[id - 1];
        }
        return result;
    }
}
