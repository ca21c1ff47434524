/// <summary>
/// 游戏全局且不常变化的数值
/// </summary>
public class ConstData : CCAsyncNetEntity
{
    /// <summary>
    /// 开启社团功能需要的俱乐部等级
    /// </summary>
    [CCTableCol]
    public int societyOpenLv;
    /// <summary>
    /// 开启社团功能需要的vip等级
    /// </summary>
    [CCTableCol]
    public int societyOpenVipLv;
    /// <summary>
    /// 商店稀有tab开启的VIP等级
    /// </summary>
    [CCTableCol]
    public int shopRichOpenVipLv;
    /// <summary>
    /// 神秘商店开启vip等级
    /// </summary>
    [CCTableCol]
    public int shopMysticVipLv;
    /// <summary>
    /// 强化重生所需俱乐部开放等级
    /// </summary>
    [CCTableCol]
    public int inheritClassicCardLv;
    /// <summary>
    /// 极速开启的俱乐部等级，
    /// </summary>
    [CCTableCol]
    public int topSpeedOpenLv;
    /// <summary>
    /// 排位赛开启的俱乐部等级
    /// </summary>
    [CCTableCol]
    public int qualifingLv;
    /// <summary>
    /// 修改社团名称需要钻石数
    /// </summary>
    [CCTableCol]
    public int changeSocietyNameDiamond;
    /// <summary>
    /// 社团商店开放等级
    /// </summary>
    [CCTableCol]
    public int shopSocietyOpenLv;
    /// <summary>
    /// 商店联邦TAB页开启等级
    /// </summary>
    [CCTableCol]
    public int shopLeagueOpenLv;
    /// <summary>
    /// 商店黄金TAB页开启等级
    /// </summary>
    [CCTableCol]
    public int shopGoldOpenLv;
    /// <summary>
    /// 商店竞技码商店开启等级
    /// </summary>
    [CCTableCol]
    public int shopArenaOpenLv;
    /// <summary>
    /// Club level that opens pata.
    /// </summary>
    [CCTableCol]
    public int pataLv;
    /// <summary>
    /// Club level that opens free armor.
    /// </summary>
    [CCTableCol]
    public int freeArmorOpenLv;

}
