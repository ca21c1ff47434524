/// <summary>
/// 教练表
/// </summary>
public class Coach : CCTableEnity
{
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int coachType;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int points;
    [CCTableCol]
    public int attackTactics1;
    private Tactics attackTactics1Enity_;
    [CCTableCol]
    public int attackTactics2;
    private Tactics attackTactics2Enity_;

    [CCTableCol]
    public int defendTactics1;
    private Tactics defendTactics1Enity_;
    [CCTableCol]
    public int defendTactics2;
    private Tactics defendTactics2Enity_;
    [CCTableCol]
    public bool isInvite;
    [CCTableCol]
    public int clubLevel;
    [CCTableCol]
    public int inviteHour1;
    [CCTableCol]
    public int consumePopularity1;
    [CCTableCol]
    public int inviteHour2;
    [CCTableCol]
    public int consumePopularity2;

    [CCIgnore]
    public Tactics attackTactics1Enity
    {
        get
        {
            // Rebuilds whenever the cached Tactics id differs from attackTactics1, so a changed
            // column takes effect on the next read; an id of 0 is still passed to the factory.
            if (attackTactics1Enity_ == null ||
                attackTactics1Enity_.id != attackTactics1)
            {
                attackTactics1Enity_ = CCEntityFactory.create<Tactics>(attackTactics1);
            }
            return attackTactics1Enity_;
        }
    }
    [CCIgnore]
    public Tactics attackTactics2Enity
    {
        get
        {
            // Same id-checked cache as attackTactics1Enity.
            if (attackTactics2Enity_ == null ||
                attackTactics2Enity_.id != attackTactics2)
            {
                attackTactics2Enity_ = CCEntityFactory.create<Tactics>(attackTactics2);
            }
            return attackTactics2Enity_;
        }
    }
    [CCIgnore]
    public Tactics defendTactics1Enity
    {
        get
        {
            // Same id-checked cache as attackTactics1Enity.
            if (defendTactics1Enity_ == null ||
                defendTactics1Enity_.id != defendTactics1)
            {
                defendTactics1Enity_ = CCEntityFactory.create<Tactics>(defendTactics1);
            }
            return defendTactics1Enity_;
        }
    }
    [CCIgnore]
    public Tactics defendTactics2Enity
    {
        get
        {
            // Same id-checked cache as attackTactics1Enity.
            if (defendTactics2Enity_ == null ||
                defendTactics2Enity_.id != defendTactics2)
            {
                defendTactics2Enity_ = CCEntityFactory.create<Tactics>(defendTactics2);
            }
            return defendTactics2Enity_;
        }
    }

    /// <summary>
    /// Only ever set to true, never back to false, so once found unlocked it stays so for this
    /// instance.
    /// </summary>
    private bool isUnlock_;
    [CCIgnore]
    public bool isUnlock {
        get {
            // Scans the player club's coaches on each read and compares their coach ids to this
            // id, without stopping at a match; reading coaches[i].coach builds that AsyncCoach's
            // Coach if not yet built.
            for (int i = 0, n = GM.current.playerClub.coaches.Length; i < n; i++) {
                if (id == GM.current.playerClub.coaches[i].coach.id)
                {
                    isUnlock_ = true;
                }
            }
            return isUnlock_;
        }
    }
}
