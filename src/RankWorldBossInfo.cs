/*
 * Fills one row of the world boss ranking with either a guild entry or a club entry. load stores
 * both entries and uses the isGuild flag to run loadGuildData or loadClubData. Each of those shows
 * its own panel, writes the rank texts, highlights the background and star when the entry is the
 * current player's, and rebuilds the reward icons. Rows are filled again as the list scrolls, so
 * each pass empties the reward container, and the border holder in the club case, before adding
 * new children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankWorldBossInfo : MonoBehaviour
{
	/// <summary>
	/// Only the entry that matches isGuild is read afterwards; the other one may be null.
	/// </summary>
	public void load(WorldBossGuildInfo guild, WorldBossClubInfo club, bool isGuild)
	{
		this.worldBossGuildInfo_ = guild;
		this.wrldBossBossInfo_ = club;
		if (isGuild)
		{
			this.loadGuildData();
		}
		else
		{
			this.loadClubData();
		}
	}

	public void loadGuildData()
	{
		this.guild_.gameObject.SetActive(true);
		this.club_.gameObject.SetActive(false);
		this.RankNumTxt.text = this.worldBossGuildInfo_.rank.ToString();
		this.sociatyName.text = this.worldBossGuildInfo_.societyName;
		this.sociatyRank.text = this.worldBossGuildInfo_.score.ToString();
		this.goldNumber.text = this.worldBossGuildInfo_.goalNum.ToString();
		SocietyIcons societyIcons = CCEntityFactory.create<SocietyIcons>(this.worldBossGuildInfo_.societyBadgeId);
		this.sociatybadge.sprite = CMM.current.ui.createSprite<SocietyIcons>(societyIcons.societyResId);
		// A guild counts as the player's own only when both its societyId and its areaId match.
		// The same test picks bgGroup_[1] for the player's row and bgGroup_[0] for every other
		// row.
		this.star_.gameObject.SetActive(this.worldBossGuildInfo_.societyId == GM.current.playerClub.societyId && this.worldBossGuildInfo_.areaId == CMM.current.user.areaId);
		this.Bg_.sprite = ((this.worldBossGuildInfo_.societyId == GM.current.playerClub.societyId && this.worldBossGuildInfo_.areaId == CMM.current.user.areaId) ? this.bgGroup_[1] : this.bgGroup_[0]);
		UIExtend.CCRemoveAllChildren(this.reward);
		// One CupMatchBoardItem is created under reward for each group item. With a null reward
		// nothing is added, and the row shows no rewards.
		if (this.worldBossGuildInfo_.reward != null && this.worldBossGuildInfo_.reward.groupItems.Length != 0)
		{
			int i = 0;
			int itemCount = this.worldBossGuildInfo_.reward.groupItems.Length;
			while (i < itemCount)
			{
				ItemGroupItem itemGroupItem = this.worldBossGuildInfo_.reward.groupItems[i];
				DisplayItem displayItem = CMM.current.ui.show(typeof(CupMatchBoardItem), this.reward) as DisplayItem;
				displayItem.loadData(itemGroupItem);
				i++;
			}
		}
	}

	public void loadClubData()
	{
		this.guild_.gameObject.SetActive(false);
		this.club_.gameObject.SetActive(true);
		this.clubName.text = this.wrldBossBossInfo_.clubName;
		this.RankNumTxt.text = this.wrldBossBossInfo_.rank.ToString();
		this.clubWin.text = this.wrldBossBossInfo_.winNum.ToString();
		// The border holder is emptied before a new border prefab is instantiated, so a reused row
		// never keeps the previous club's border.
		UIExtend.CCRemoveAllChildren(this.clubBorderTrans.transform);
		// The prefab name comes from GetBorderId, which is given the entry's borderId, clubId and
		// areaId.
		GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(this.wrldBossBossInfo_.borderId, this.wrldBossBossInfo_.clubId, this.wrldBossBossInfo_.areaId));
		this.clubBorder = UnityEngine.Object.Instantiate<GameObject>(original);
		this.clubBorder.transform.SetParent(this.clubBorderTrans.transform, false);
		BorderAvter borderAvter = this.clubBorder.GetComponent<BorderAvter>();
		borderAvter.load(this.wrldBossBossInfo_.badgeId, MatchType.None, false, true, true);
		borderAvter.loadWorldRank(this.wrldBossBossInfo_.clubId, this.wrldBossBossInfo_.areaId);
		borderAvter.changImg(0.6f, 1.2f);
		// The player's own club is matched on club id plus area, in the same way the guild case
		// matches on society id plus area.
		this.Bg_.sprite = ((this.wrldBossBossInfo_.clubId == GM.current.playerClub.id && this.wrldBossBossInfo_.areaId == CMM.current.user.areaId) ? this.bgGroup_[1] : this.bgGroup_[0]);
		this.star_.SetActive(this.wrldBossBossInfo_.clubId == GM.current.playerClub.id && this.wrldBossBossInfo_.areaId == CMM.current.user.areaId);
		UIExtend.CCRemoveAllChildren(this.reward);
		if (this.wrldBossBossInfo_.reward != null && this.wrldBossBossInfo_.reward.groupItems.Length != 0)
		{
			int i = 0;
			int itemCount = this.wrldBossBossInfo_.reward.groupItems.Length;
			while (i < itemCount)
			{
				ItemGroupItem itemGroupItem = this.wrldBossBossInfo_.reward.groupItems[i];
				DisplayItem displayItem = CMM.current.ui.show(typeof(CupMatchBoardItem), this.reward) as DisplayItem;
				displayItem.loadData(itemGroupItem);
				i++;
			}
		}
	}

	[SerializeField]
	protected Text RankNumTxt;

	[SerializeField]
	protected GameObject star_;

	[SerializeField]
	protected GameObject guild_;

	[SerializeField]
	protected GameObject club_;

	[SerializeField]
	protected Text sociatyName;

	[SerializeField]
	protected Image sociatybadge;

	[SerializeField]
	protected Text sociatyRank;

	[SerializeField]
	protected Text goldNumber;

	[SerializeField]
	private RectTransform reward;

	[SerializeField]
	protected Transform clubBorderTrans;

	[SerializeField]
	protected GameObject clubBorder;

	[SerializeField]
	protected Text clubName;

	[SerializeField]
	protected Text clubWin;

	[SerializeField]
	protected Button IconBtn;

	[SerializeField]
	protected Image Bg_;

	[SerializeField]
	protected Sprite[] bgGroup_;

	private WorldBossGuildInfo worldBossGuildInfo_;

	private WorldBossClubInfo wrldBossBossInfo_;
}
