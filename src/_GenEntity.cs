/// <summary>
/// Resolves card ids to NPC card classes for a family of lineup classes. Each lineup overrides
/// getCardBaseById to pass the id to CCEntityFactory, naming the card class it pairs with. The
/// fourteen numbered elite lineups get jerseyId, star and memo from NPCTeamEliteCareer1 and
/// NPCEliteCareer1, and differ only in the card type they request. The golden-awards lineup is the
/// one exception: it picks its source by name from the player club's level at the moment a card is
/// resolved.
/// </summary>
public class NPCTeamCareer14 : NPCTeamCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        // NPCCareer14 declares nothing of its own, so its cards carry only what NPCCareer1
        // declares; the type argument is the only thing this override chooses.
        return CCEntityFactory.create<NPCCareer14>(id);
    }
}

public class NPCCareer14 : NPCCareer1
{
}

/// <summary>
/// Base of the numbered elite lineups: subclasses 2 to 14 inherit jerseyId and override only
/// getCardBaseById, so a column added here reaches all fourteen.
/// </summary>
public class NPCTeamEliteCareer1 : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer1>(id);
    }
}

/// <summary>
/// Base card of the elite series; NPCEliteCareer2 to 14 add no members, so star and the memo
/// override here make up the whole shape of every elite card.
/// </summary>
public class NPCEliteCareer1 : CardBase
{
    [CCTableCol]
    public int star;

    /// <summary>
    /// The auto-property override keeps memo as a plain string stored on each card instance; every
    /// NPC card class below that derives directly from CardBase repeats it.
    /// </summary>
    public override string memo { get; set; }
}

public class NPCTeamEliteCareer2 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer2>(id);
    }
}

public class NPCEliteCareer2 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer3 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer3>(id);
    }
}

public class NPCEliteCareer3 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer4 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer4>(id);
    }
}

public class NPCEliteCareer4 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer5 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer5>(id);
    }
}

public class NPCEliteCareer5 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer6 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer6>(id);
    }
}

public class NPCEliteCareer6 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer7 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer7>(id);
    }
}

public class NPCEliteCareer7 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer8 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer8>(id);
    }
}

public class NPCEliteCareer8 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer9 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer9>(id);
    }
}

public class NPCEliteCareer9 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer10 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer10>(id);
    }
}

public class NPCEliteCareer10 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer11 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer11>(id);
    }
}

public class NPCEliteCareer11 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer12 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer12>(id);
    }
}

public class NPCEliteCareer12 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer13 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer13>(id);
    }
}

public class NPCEliteCareer13 : NPCEliteCareer1
{
}

public class NPCTeamEliteCareer14 : NPCTeamEliteCareer1
{
    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCEliteCareer14>(id);
    }
}

public class NPCEliteCareer14 : NPCEliteCareer1
{
}

public class NPCTeamGoldenAwards : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        // Integer division buckets the club level by tens: level 37 gives 37 / 10 = 3 and the name
        // NPCGoldenAwards3, while levels 0 to 9 all give NPCGoldenAwards0. The level is read when
        // the card is resolved, so a club that levels up between calls draws from a different
        // name.
        string fileName = "NPCGoldenAwards" + GM.current.playerClub.level / 10;
        // Unlike the other lineups, which call create with only the id, this passes the computed
        // name along with the id to createByName.
        return CCEntityFactory.createByName<NPCGoldenAwards>(id, fileName);
    }
}

public class NPCGoldenAwards : CardBase
{
    [CCTableCol]
    public int star;

    public override string memo { get; set; }
}

public class NPCTeamGuide : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCGuide>(id);
    }
}

public class NPCGuide : CardBase
{
    [CCTableCol]
    public int star;

    public override string memo { get; set; }
}

public class NPCTeamTopSpeed : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCTopSpeed>(id);
    }
}

public class NPCTopSpeed : CardBase
{
    [CCTableCol]
    public int star;

    public override string memo { get; set; }
}

public class NPCTeamTrain : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCTrain>(id);
    }
}

public class NPCTrain : CardBase
{
    [CCTableCol]
    public int star;

    public override string memo { get; set; }
}

public class NPCTeamYoungCup : Lineup
{
    [CCTableCol]
    public int jerseyId;

    protected override CardBase getCardBaseById(int id)
    {
        return CCEntityFactory.create<NPCYoungCup>(id);
    }
}

public class NPCYoungCup : CardBase
{
    [CCTableCol]
    public int star;

    public override string memo { get; set; }
}
