using UnityEngine;

public class SocietyMatchReward : CCAsyncNetEntity
{
#region 表字段
	// 列宽： 8
	// 说明： 商社排名奖励的id及对应的奖励
	// 
	// 列名前面是服务器定义的类型
	// client 表示客户端定义
	// _ 表示不读此列
	// server 表示服务端定义
	// 可用类型有： byte, short, int, long, float, string, bool, object
	// 对list 字段： 可以在前后加方括号[]或圆括号() 也可以不加

	[CCTableCol]
	[CCAsyncResponse]
	public	int 				id				;	// 排名的id
	[CCTableCol]
	[CCAsyncResponse]
	public	int 				rankMin				;	// 最小排名
	[CCAsyncResponse]
	[CCTableCol]
	public	int 				rankMax				;	// 最大排名
	[CCTableCol]
	public	int 				societyAward				;	// 商社奖励
	[CCTableCol]
	public	int 				clubAward				;	// 球队奖励
	[CCTableCol]
	public	int 				type				;	// 比赛类型
#endregion

// following code form col decl 
[CCAsyncResponse]
public ItemGroup itemGroup_;

[CCIgnore]
public virtual ItemGroup itemGroup {get {
    // The award item group is built once from societyAward on first access and then reused, so a
    // later change to societyAward does not rebuild it.
    if (itemGroup_ == null) {
       itemGroup_ = CCEntityFactory.create<ItemGroup>(societyAward);
    } 
    return itemGroup_;
}}
}
