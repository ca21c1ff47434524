/// <summary>
/// 星座对应的图片
/// </summary>
public class PRIVORAComposeImage
{
}

/// <summary>
/// 星座对应的年份的开始和结束时间
/// </summary>
public class PRIVORAComposeYear
{
}

/// <summary>
/// 卡牌新星活动
/// </summary>
public class PRIVORACardNew
{
}
