/*
 * Shows the world boss ranking board, with a guild ranking tab, a club ranking tab and a rule
 * button. Each tab click toggles the header objects, clears the list, records the active tab in
 * isGuild_ and starts a coroutine that fetches that ranking from the server. When the response
 * arrives, the coroutine checks isGuild_ again and drops the result if the other tab was picked in
 * the meantime. Otherwise load hands the array to a UIWarpContent, which calls
 * scheduleonInitializeItems for each row it fills.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RankWorldBossBoard : MonoBehaviour
{
	private void Start()
	{
		this.guildBtn_.onClick.AddListener(new UnityAction(this.bossClick));
		this.bossBtn_.onClick.AddListener(new UnityAction(this.guildClick));
		this.ruleBtn_.onClick.AddListener(new UnityAction(this.RuleClick));
		// The club ranking is requested once on start, so the board opens on that tab.
		this.bossClick();
	}

	private void RuleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		LeagueRule leagueRule = CMM.current.ui.show<LeagueRule>();
		leagueRule.load(RuleType.GuideWorldBoss);
		leagueRule.setTitleText("狂欢之夜规则");
	}

	private void guildClick()
	{
		this.weekSelect_.SetActive(true);
		this.lastWeekSelect_.SetActive(false);
		this.titleGuild_.SetActive(true);
		this.titleBoss_.SetActive(false);
		UIExtend.CCRemoveAllChildren(this.conter_);
		this.isGuild_ = true;
		CMM.current.playSoundEffect("Audio/hitButton");
		base.StartCoroutine(this.OnGuildClick());
	}

	private IEnumerator OnGuildClick()
	{
		GetWorldBossGuildRank @object = new GetWorldBossGuildRank();
		yield return base.StartCoroutine(@object.sync());
		if (@object.hasServerError)
		{
			yield break;
		}
		@object.syncToMemory();
		// isGuild_ may have changed while the request was pending, so a late guild result is
		// discarded and cannot overwrite the club list now on screen.
		if (!this.isGuild_)
		{
			yield break;
		}
		// A missing or empty list shows a text message instead of rows; load is never called with
		// zero entries.
		if (@object.rankList != null && @object.rankList.Length > 0)
		{
			this.load(@object.rankList, null);
		}
		else
		{
			this.tip_.gameObject.SetActive(true);
			this.tip_.text = "暂无排行信息！";
		}
		yield break;
	}

	private void bossClick()
	{
		this.weekSelect_.SetActive(false);
		this.lastWeekSelect_.SetActive(true);
		this.titleGuild_.SetActive(false);
		this.titleBoss_.SetActive(true);
		UIExtend.CCRemoveAllChildren(this.conter_);
		this.isGuild_ = false;
		CMM.current.playSoundEffect("Audio/hitButton");
		base.StartCoroutine(this.OnBossClick());
	}

	private IEnumerator OnBossClick()
	{
		GetWorldBossClubRank @object = new GetWorldBossClubRank();
		yield return base.StartCoroutine(@object.sync());
		if (@object.hasServerError)
		{
			yield break;
		}
		@object.syncToMemory();
		if (this.isGuild_)
		{
			yield break;
		}
		if (@object.rankList != null && @object.rankList.Length > 0)
		{
			this.load(null, @object.rankList);
		}
		else
		{
			this.tip_.gameObject.SetActive(true);
			this.tip_.text = "暂无排行信息！";
		}
		yield break;
	}

	private void load(WorldBossGuildInfo[] guild, WorldBossClubInfo[] list)
	{
		// Each call receives only one non-null array, and isGuild_ decides which one sets the row
		// count. The scrollbar is set back to 1 before the new rows are built.
		this.bar_.value = 1f;
		this.tip_.gameObject.SetActive(false);
		this.worldBossBossInfo_ = list;
		this.worldBossGuildInfo_ = guild;
		this.warpContent = base.gameObject.transform.GetComponentInChildren<UIWarpContent>();
		this.warpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(this.scheduleonInitializeItems);
		if (this.isGuild_)
		{
			this.warpContent.Init(this.worldBossGuildInfo_.Length);
		}
		else
		{
			this.warpContent.Init(this.worldBossBossInfo_.Length);
		}
	}

	/// <summary>
	/// UIWarpContent calls this with the row object and its index into whichever array is active.
	/// The row component gets the matching entry and a null for the other kind.
	/// </summary>
	private void scheduleonInitializeItems(GameObject go, int dataIndex)
	{
		RankWorldBossInfo bossInfo = go.transform.GetComponent<RankWorldBossInfo>();
		if (this.isGuild_)
		{
			bossInfo.load(this.worldBossGuildInfo_[dataIndex], null, this.isGuild_);
		}
		else
		{
			bossInfo.load(null, this.worldBossBossInfo_[dataIndex], this.isGuild_);
		}
	}

	[SerializeField]
	private Button bossBtn_;

	[SerializeField]
	private Button guildBtn_;

	[SerializeField]
	private GameObject weekSelect_;

	[SerializeField]
	private GameObject lastWeekSelect_;

	[SerializeField]
	private Button ruleBtn_;

	[SerializeField]
	private GameObject titleGuild_;

	[SerializeField]
	private GameObject titleBoss_;

	[SerializeField]
	private Text tip_;

	[SerializeField]
	private RectTransform conter_;

	[SerializeField]
	protected Scrollbar bar_;

	private UIWarpContent warpContent;

	private WorldBossGuildInfo[] worldBossGuildInfo_;

	private WorldBossClubInfo[] worldBossBossInfo_;

	private bool isGuild_;
}
