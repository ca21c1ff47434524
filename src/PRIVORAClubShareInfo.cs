// 应援卡中的客队股东自己信息
public class PRIVORAClubShareInfo : PRIVORAAsyncNetEntity
{
	/// <summary>
	/// These fields are filled from the response and hold no logic. The meaning of each value
	/// therefore rests on the server and on whoever reads this visiting card.
	/// </summary>
	[PRIVORAAsyncResponse] public int id;
	[PRIVORAAsyncResponse] public string name;
	[PRIVORAAsyncResponse] public string societyName;
	[PRIVORAAsyncResponse] public int vipLevel;
	[PRIVORAAsyncResponse] public int level;
	[PRIVORAAsyncResponse] public int exp;

	[PRIVORAAsyncResponse] public int borderId;
	[PRIVORAAsyncResponse] public int badgeId;
	[PRIVORAAsyncResponse] public int clothesState;
	[PRIVORAAsyncResponse] public int secretaryClothId;
	[PRIVORAAsyncResponse] public int secretaryFashionClothId;
	[PRIVORAAsyncResponse] public int canUseItemNum;
	
	[PRIVORAAsyncResponse] public int canUseSkillBookNum;	// 能使用的技能书数量
	[PRIVORAAsyncResponse] public int cupIconId;			// 奖杯id

	/// <summary>
	/// This is stored as an int, not a bool. The values it can take are not defined here.
	/// </summary>
	[PRIVORAAsyncResponse] public int isFriend; // 是否好友
	
	[PRIVORAAsyncResponse] public PRIVORAQualityShareInfo qualify;
	[PRIVORAAsyncResponse] public PRIVORADoubleRowShareInfo doubleQualify;
}
