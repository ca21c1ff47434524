/// <summary>
/// A lineup whose cards are DFCNPCGuide entities from PRIVORAEntityFactory: one card is built by
/// id, or getAllCard creates every card from the source, and each guide card adds a star column.
/// </summary>
public class DFCNPCTeamGuide : PRIVORALineup
{
    /// <summary>
    /// 球衣Id
    /// </summary>
    [PRIVORATableCol]
    public int jerseyId;
    protected override PRIVORACardBase getCardBaseById(int id)
    {

        return PRIVORAEntityFactory.create<DFCNPCGuide>(id);
    }

    public PRIVORACardBase[] getAllCard()
    {
        PRIVORACardBase[] cards = PRIVORAEntityFactory.createBySource<DFCNPCGuide>();

        return cards;
    }
}

public class DFCNPCGuide:PRIVORACardBase {
    /// <summary>
    /// NPC的星级，全部都是玩家可以升级到的最大星级
    /// </summary>
    [PRIVORATableCol]
    public int star;

    
}
