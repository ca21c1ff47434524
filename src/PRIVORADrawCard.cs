using UnityEngine;

/// <summary>
/// 抽卡
/// </summary>
public class PRIVORADrawCard : PRIVORATableEnity
{
    /// <summary>
    /// 抽卡类型 1 金钱 2钻石
    /// </summary>
    [PRIVORATableColAttribute]
    public PRIVORADrawCardType type;

	/// <summary>
	/// 抽卡名字
	/// </summary>
	[PRIVORATableColAttribute]
	public string name;

    /// <summary>
    /// 抽卡的类型
    /// </summary>
    [PRIVORATableColAttribute]
    public int drawCardType;

	/// <summary>
	/// 抽卡次数
	/// </summary>	
	[PRIVORATableColAttribute]
	public int times;

	/// <summary>
	/// 初次抽卡次数
	/// </summary>
	[PRIVORATableColAttribute]
	public int firstDrawCardType;

    /// <summary>
    /// 钻石金钱积分点券
    /// </summary>
    [PRIVORATableColAttribute]
    public PRIVORAClassType currencyType;

    /// <summary>
    /// 消耗道具ID
    /// </summary>
    [PRIVORATableColAttribute]
    public int consumeItemId;

    /// <summary>
    /// 消耗道具数量
    /// </summary>	
    [PRIVORATableColAttribute]
    public int costNumber;

    /// <summary>
    /// 备注
    /// </summary>
    [PRIVORATableColAttribute]
    public string memo;

	/// <summary>
	/// 备注第一次抽10次会有文字提示  此处配置文字
	/// </summary>
	[PRIVORATableColAttribute]
	public string firstTenTimesMemo;
	
	/// <summary>
	/// 备注第二次以上抽10次会有文字提示  此处配置文字
	/// </summary>
	[PRIVORATableColAttribute]
	public string tenTimesMemo;
	
	/// <summary>
	/// 开始时间
	/// </summary>
	[PRIVORATableColAttribute]
	public string beginTime;
	
	/// <summary>
	/// 结束时间
	/// </summary>
	[PRIVORATableColAttribute]
	public string endTime;
	
	/// <summary>
	/// 资源ID  1女孩 2男孩 3辣妹
	/// </summary>
	[PRIVORATableColAttribute]
	public int resId;
	
	/// <summary>
	/// 图片
	/// </summary>
	[PRIVORATableColAttribute]
	public int textImage;
	
	/// <summary>
	/// 赠送
	/// </summary>
	[PRIVORATableColAttribute]
	public int giveMoney;
}

/// <summary>
/// Empty marker component. Scripts locate these objects by type, so removing the class breaks those
/// lookups.
/// </summary>
public class PRIVORADrawCardTextImage : MonoBehaviour
{
}
/// <summary>
/// Empty marker component used to find the object by type.
/// </summary>
public class PRIVORAComposeBallerImage : MonoBehaviour
{
}

public class PRIVORANewDrawCardTextImage : MonoBehaviour
{
}

public class PRIVORANewDrawCardTextImageEn : MonoBehaviour
{
}
