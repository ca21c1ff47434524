using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// This is a struct holding an array. A copy shares the same clubIdArr, so editing its elements
/// through one copy changes them for the other.
/// </summary>
public struct PRIVORACreateRedPack
{
    public int clubId;
    public int[] clubIdArr;
    public int societyId;
    public int societyMoney;
    public int diamond;
    public int packetNumber;
    public string content;
    public int type;
}

// 卡牌总信息页签中使用的数据类型
public interface DFCICardAllData
{
    // 已拥有的卡牌
    PRIVORACard[] getCards();
    // 道具（可能只有拥有的道具）
    PRIVORAItem[] getItems();
    // 教练技能
    PRIVORACardSkill[] getCoachSkills();
    // 未拥有的卡牌、道具以及教练技能的总和
    int allCardsLength();
    // 卡牌、道具以及教练技能的总和
    int currentCardsLength();
    // getCards()显示所属阵容的板块。
    // 在卡牌总信息筛选板块id开始显示球员时使用，以便在依次输入（1）卡牌总信息 （2）阵我 （3）搜索条件之后，将搜索条件保存下来，
    // 如此，之后再输入（1）时或者依次输入（1）（2）时，会显示上次搜索条件
    PRIVORAComposeEnum currentComposeId();
    // 现在getCards()显示所属哪个页签的道具（职业） 
    int showSelect();
    string showSelectName();
}

/// <summary>
/// 背包功能中使用的类型
/// </summary>
public interface DFCIItemBagData
{
    // 道具
    PRIVORAItem[] getBagItems();
    // 显示的页签
    int showSelect();
}

/// <summary>
/// 三角形途中的替补卡牌的信息
/// </summary>
public interface DFCILineupCardBagData
{
    // 替补卡牌
    PRIVORACard[] getBenchCards();
    // 三分类的位置信息
    PRIVORACardPostionMini getCardPostionMini();
    // 是不是显示适合位置的卡片
    bool isAllCardTab();
}

/// <summary>
/// Undefine is 0, so a default DFCSDKType is Undefine.
/// </summary>
public enum DFCSDKType
{
    Undefine = 0,
    UC = 1,
}

/// <summary>
///   未使用的卡牌/道具的种类（区分卡牌所持有的道具和一般的道具）
/// </summary>
public enum PRIVORAUnownedItemType
{
    /// <summary>
    /// ItemCard is the implicit 0, so default(PRIVORAUnownedItemType) is ItemCard, not None.
    /// </summary>
    ItemCard, //卡牌持有的道具
    None //一般的道具
}

/// <summary>
/// Copies of this struct share one dataList instance.
/// </summary>
public struct PRIVORAPostLoginServerParam
{
    public List<PRIVORAServerList> dataList;
    public int mainServerId;
    public DFCISDKAgent iSDKAgent;
}

#region Tips

/// <summary>
/// Both fields are in seconds, held as double.
/// </summary>
public struct PRIVORATipEntity
{
    public double currentSeconds;
    public double totalTimeSeconds;
}

#endregion

#region 充值传送信息

public struct PRIVORARechargePoParam
{
    public float callbackGold;
    public string orderId;
    public int payMoney;
    public float realGold;
}

#endregion
