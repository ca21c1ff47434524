/*
 * Manager view of pending join applications for the player's guild. Start finds the parent
 * GuildInfoBoard, wires the buttons, and fetches the application list from the server. Once that
 * succeeds, it mirrors the society's approval setting into two toggles and isNeed, then builds one
 * GuildCheckMangerItem row per applicant. Accept-all and refuse-all both go through returnValue
 * with state 1 or 2. isExe lets only one batch request run at a time, then the list is rebuilt and
 * the info board refreshed. OnDisable asks GuildInfoBoard to save the approval state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuildCheckMangerBoard : MonoBehaviour
{
	[SerializeField]
	protected Button RecommendButton_;

	[SerializeField]
	protected Button recruitBtn_;

	[SerializeField]
	protected Button AgreeButton_;

	[SerializeField]
	protected Button refuseButton_;

	[SerializeField]
	protected Toggle toggleNeed_;

	[SerializeField]
	protected Toggle toggleNoNeed_;

	[SerializeField]
	protected RectTransform contentTrans_;

	public GuildInfoBoard guildInfoBoard_;

	/// <summary>
	/// 1 means approval required and 2 means none; set in Start from isApproval and afterwards by
	/// toggleNoNeed_.
	/// </summary>
	public int isNeed = 1;

	/// <summary>
	/// Busy flag for returnValue; cleared in OnEnable because a coroutine halted by deactivation
	/// never reaches its own reset.
	/// </summary>
	private bool isExe;

	private void OnEnable()
	{
		isExe = false;
	}

	private IEnumerator Start()
	{
		if (guildInfoBoard_ == null)
		{
			guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
		}
		AgreeButton_.onClick.AddListener(OnAgreeClick);
		refuseButton_.onClick.AddListener(OnrefuseClick);
		RecommendButton_.onClick.AddListener(RecommendClick);
		recruitBtn_.onClick.AddListener(OnRecruitClick);
		GetApplyInfoList request = new GetApplyInfoList();
		// Toggles and rows are set only after this request succeeds; on error the board keeps its
		// prefab state and lists nothing.
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			yield break;
		}
		request.syncToMemory();
		if (GM.current.playerClub.society.isApproval == 1)
		{
			toggleNeed_.isOn = true;
			toggleNoNeed_.isOn = false;
			isNeed = 1;
		}
		else
		{
			toggleNeed_.isOn = false;
			toggleNoNeed_.isOn = true;
			isNeed = 2;
		}
		StartCoroutine(reload(GM.current.playerClub.society.applyInfos));
		// Attached after the toggles are set in code, so that setup does not play a sound or flip
		// isNeed.
		toggleNoNeed_.onValueChanged.AddListener(onDataChanged);
	}

	protected void OnAgreeClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		GuildCheckMangerItem[] items = contentTrans_.GetComponentsInChildren<GuildCheckMangerItem>();
		if (items != null)
		{
			// Accept-all is sent only when every listed applicant fits: with 28 members, 3 rows
			// and a max of 30, 31 exceeds 30, so the message shows and nothing is sent.
			if (GM.current.playerClub.society.curPlayersCount + items.Length <= GM.current.playerClub.society.maxPlayersCount)
			{
				StartCoroutine(returnValue(1));
				return;
			}
			CMM.current.ui.showSingletonMessage(l.localize("公会名额不足"), 1.5f);
		}
	}

	protected void OnrefuseClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(returnValue(2));
	}

	protected void RecommendClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<GuildNewRecommendBoard>();
	}

	private void OnRecruitClick()
	{
		CMM.current.ui.show<GuildRecruitConfirmBoard>();
	}

	private IEnumerator returnValue(int value)
	{
		// A second click while a batch request is in flight is ignored.
		if (isExe)
		{
			yield break;
		}
		isExe = true;
		OneKeyCheckSocietyApplyWrapper wrapper = new OneKeyCheckSocietyApplyWrapper();
		wrapper.applyState = value;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isExe = false;
			yield break;
		}
		wrapper.syncToMemory();
		UIExtend.CCRemoveAllChildren(contentTrans_);
		yield return StartCoroutine(reload(GM.current.playerClub.society.applyInfos));
		guildInfoBoard_.RefreshAll();
		isExe = false;
	}

	public virtual void onDataChanged(bool changed)
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (!changed)
		{
			isNeed = 1;
			return;
		}
		isNeed = 2;
	}

	protected IEnumerator reload(ApplySocietyInfo[] applyInfos)
	{
		if (applyInfos == null)
		{
			yield break;
		}
		// Sorts by VIP level, then enterGameTime, then highest, all descending. Next come ranked
		// applicants before unranked ones, then ascending world rank: a rank-5 applicant (flag 1)
		// comes before a rank-0 one (flag 0).
		ApplySocietyInfo[] sorted = GetApplyInfos(applyInfos)
			.OrderByDescending(info => info.vipLevel)
			.ThenByDescending(info => info.enterGameTime)
			.ThenByDescending(info => info.highest)
			.ThenByDescending(info => info.haveWorldRank)
			.ThenBy(info => info.worldRank)
			.ToArray();
		UIExtend.CCRemoveAllChildren(contentTrans_);
		for (int i = 0, count = sorted.Length; i < count; i++)
		{
			ApplySocietyInfo info = sorted[i];
			// Each row gets this board's GameObject as parentBoard_.
			GuildCheckMangerItem item = CMM.current.ui.show<GuildCheckMangerItem>(contentTrans_);
			item.loadData(info);
			item.parentBoard_ = gameObject;
		}
	}

	/// <summary>
	/// Writes the haveWorldRank flag into each element of the given array, 0 when worldRank is 0
	/// and 1 otherwise. It returns that same array; null passes through.
	/// </summary>
	public ApplySocietyInfo[] GetApplyInfos(ApplySocietyInfo[] applyInfos_)
	{
		if (applyInfos_ == null)
		{
			return null;
		}
		for (int count = applyInfos_.Length, i = 0; i < count; i++)
		{
			if (applyInfos_[i].worldRank == 0)
			{
				applyInfos_[i].haveWorldRank = 0;
			}
			else
			{
				applyInfos_[i].haveWorldRank = 1;
			}
		}
		return applyInfos_;
	}

	private void OnDisable()
	{
		// Relies on guildInfoBoard_, which Start assigns when it is not set in the Inspector.
		guildInfoBoard_.SaveApprovalState();
	}
}
