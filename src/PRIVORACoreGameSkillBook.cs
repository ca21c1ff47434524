
/// <summary>
/// 主周游戏技能书
/// </summary>
public class PRIVORACoreGameSkillBook : PRIVORAItem
{
    /// <summary>
    /// 技能ID
    /// </summary>
    [PRIVORATableColAttribute]
    public int skillId;
    
    /// <summary>
	/// 技能类型 
	/// </summary>
	[PRIVORATableColAttribute]
    public int skillType;

    /// <summary>
	/// 升级ID
	/// </summary>
	[PRIVORATableColAttribute]
	public int upgradeId;

	/// <summary>
	/// 升级消耗基础金币
	/// </summary>
	[PRIVORATableColAttribute]
	public int consumeMoney;

    /// <summary>
    /// 成功率 为0为100%  为百分值
    /// </summary>
    [PRIVORATableColAttribute]
    public int probability;

    /// <summary>
    /// Tags the row as a skill book.
    /// </summary>
    public PRIVORACoreGameSkillBook()
    {
        this.type = PRIVORAClassType.PRIVORACoreGameSkillBook;
    }


    /// <summary>
    /// 是否为升级道具
    /// </summary>
    public bool isUpGrage
    {
        // A positive upgradeId means this book can be upgraded.
        get { return this.upgradeId > 0; }
    }


    /// <summary>
    /// 是否配置了成功率
    /// </summary>
    public bool ispPobabilitye
    {
        // probability is a percent value, and 0 stands for a 100% success rate. Check this flag
        // before using the number as a rate.
        get { return this.probability > 0; }
    }
}
