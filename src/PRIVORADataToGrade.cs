
/// <summary>
/// 研究和数据转评分 配置
/// </summary>
public class PRIVORADataToGrade : PRIVORATableEnity
{
    /// <summary>
	/// 类型 1科技研究加成 2场外数据评分影响  3科技研究加成 4场外数据评分影响
	/// </summary>
	[PRIVORATableColAttribute]
	public DFCdataType type;
 
	/// <summary>
	/// 最小值
	/// </summary>
	[PRIVORATableColAttribute]
	public int minValue;
 
	/// <summary>
	/// 最大值
	/// </summary>
	[PRIVORATableColAttribute]
	public int maxValue;
 
	/// <summary>
	/// 备注
	/// </summary>
	[PRIVORATableColAttribute]
	public string memo;
}
