/*
 * One row in the application list, showing an applicant's name, world rank, level, highest value,
 * VIP level and offline status. Its agree and refuse buttons send a single
 * CheckSocietyApplyWrapper request for that applicant with state 1 or 2. On success the row
 * refreshes the enclosing GuildInfoBoard and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildCheckMangerItem : CCMaskBehaviour
{
	[SerializeField]
	protected Text MemberNameText_;

	[SerializeField]
	protected Text RankText_;

	[SerializeField]
	protected Text ClubLvlText_;

	[SerializeField]
	protected Text CombatText_;

	[SerializeField]
	protected Text VipLvlText_;

	[SerializeField]
	protected Text offLineText_;

	[SerializeField]
	protected Button AgreeButton_;

	[SerializeField]
	protected Button refuseButton_;

	public GameObject parentBoard_;

	protected ApplySocietyInfo applySocietyInfo_;

	public GuildInfoBoard guildInfoBoard_;

	private void Awake()
	{
		AgreeButton_.onClick.AddListener(OnAgreeClick);
		refuseButton_.onClick.AddListener(OnrefuseClick);
	}

	public void loadData(ApplySocietyInfo applySocietyInfo)
	{
		// A null argument keeps the previously loaded info; on a first call with null, the reads
		// below throw.
		if (applySocietyInfo != null)
		{
			applySocietyInfo_ = applySocietyInfo;
		}
		MemberNameText_.text = applySocietyInfo_.name;
		RankText_.text = applySocietyInfo_.worldRank.ToString();
		ClubLvlText_.text = applySocietyInfo_.level.ToString();
		CombatText_.text = applySocietyInfo_.highest.ToString();
		VipLvlText_.text = applySocietyInfo_.vipLevel.ToString();
		offLineText_.text = GM.current.playerClub.GetOffLineTime(applySocietyInfo_.enterGameTime);
		// White when the status text is the online marker, otherwise a dark blue-grey.
		offLineText_.color = offLineText_.text.Equals("在线") ? Color.white : new Color(0.15294118f, 0.21568628f, 0.2509804f);
	}

	protected void OnAgreeClick()
	{
		// Agree needs at least one free slot; refuse has no such check.
		if (GM.current.playerClub.society.curPlayersCount < GM.current.playerClub.society.maxPlayersCount)
		{
			StartCoroutine(returnValue(1));
			return;
		}
		CMM.current.ui.showSingletonMessage(l.localize("公会人数已达上限"), 1.5f);
	}

	protected void OnrefuseClick()
	{
		StartCoroutine(returnValue(2));
	}

	private IEnumerator returnValue(int value)
	{
		CheckSocietyApplyWrapper wrapper = new CheckSocietyApplyWrapper();
		wrapper.playerClubId = applySocietyInfo_.id;
		wrapper.applyState = value;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		if (guildInfoBoard_ == null)
		{
			guildInfoBoard_ = UIExtend.CCFindInParents<GuildInfoBoard>(transform);
		}
		guildInfoBoard_.RefreshAll();
		// The row removes itself at once, so the list shrinks without the manager board rebuilding
		// it.
		Object.DestroyImmediate(transform.gameObject);
	}
}
