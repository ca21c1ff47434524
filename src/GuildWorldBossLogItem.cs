/*
 * Displays one match log entry by copying the name and numeric fields of a GuildWorldBossLogInfo
 * into its Text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildWorldBossLogItem : MonoBehaviour
{
	[SerializeField]
	protected Text nameTxt;

	[SerializeField]
	protected Text strengthTxt;

	[SerializeField]
	protected Text RankNumTxt;

	[SerializeField]
	protected Text goldNumTxt;

	[SerializeField]
	protected Text loseNumTxt;

	[SerializeField]
	protected Text winNumTxt;

	[SerializeField]
	protected Text expTxt;

	[SerializeField]
	protected Text integralTxt;

	/// <summary>
	/// 用日志表单数据加载item表单
	/// </summary>
	public void loadData(GuildWorldBossLogInfo logInfo)
    {
		nameTxt.text = logInfo.clubName;
		// Each number is shown with plain ToString, so no formatting or separators are applied;
		// matchCount goes into the label named for rank.
		RankNumTxt.text = logInfo.matchCount.ToString();
		goldNumTxt.text = logInfo.goalNum.ToString();
		loseNumTxt.text = logInfo.loseNum.ToString();
		winNumTxt.text = logInfo.winNum.ToString();
		integralTxt.text = logInfo.score.ToString();
		expTxt.text = logInfo.addExp.ToString();
	}
}
