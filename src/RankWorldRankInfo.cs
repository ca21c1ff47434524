/*
 * Shows one row of the world club ranking and opens a club detail view when the row's icon or
 * champion button is clicked. load resets the row's visuals, then applies the self, champion or
 * server styling, medal images for ranks 1 to 3, the text fields, the club border and the reward
 * icons. A click goes through showEnemyInfoClick, which throttles repeat clicks and ignores server
 * rows. OnEnemyInfoClick then fetches the club's lineup and passes it, with the stored row data,
 * to a ShareBoard. rankWorldListInfo_ and isServer_ are set by load and read on click, so load
 * must run before a click is handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RankWorldRankInfo : CCMaskBehaviour
{
	private void Awake()
	{
		this.IconBtn.onClick.AddListener(new UnityAction(this.showEnemyInfoClick));
		this.recordBtn_.onClick.AddListener(new UnityAction(this.showRecordClick));
		this.champion.onClick.AddListener(new UnityAction(this.showEnemyInfoClick));
		this.recordBtn_.gameObject.SetActive(false);
		this.servername.gameObject.SetActive(false);
		this.namebgImg.gameObject.SetActive(false);
		this.isServer_ = false;
		// Starting at -0.5 lets the first click through: at Time.time 0, the gap 0 - (-0.5) = 0.5
		// is not below the 0.5 second limit.
		this.time_ = -0.5f;
	}

	private void showRecordClick()
	{
		CMM.current.ui.show<RankWordRecordBoard>();
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	public void load(RankWorldListInfo clud, bool isSelf = false, bool isChampion = false, bool isServer = false)
	{
		// The same row object can be loaded again, so the reset comes first. Every medal image is
		// hidden, the rank number is shown, the font goes back to 20 and the icon background to
		// nameBg[3], and only then do the flags change them.
		int i = 0;
		int imgCount = this.Img.Length;
		while (i < imgCount)
		{
			this.Img[i].gameObject.SetActive(false);
			i++;
		}
		this.RankNumTxt.gameObject.SetActive(true);
		this.namebgImg.gameObject.SetActive(false);
		this.ClubName.fontSize = 20;
		this.recordBtn_.gameObject.SetActive(false);
		this.IconBg.sprite = this.nameBg[3];
		this.reward.gameObject.SetActive(true);
		if (isSelf)
		{
			this.IconBg.sprite = this.nameBg[1];
			this.recordBtn_.gameObject.SetActive(true);
			this.reward.gameObject.SetActive(false);
			this.servername.gameObject.SetActive(false);
			this.islocal = false;
		}
		else if (isChampion)
		{
			this.RankNumTxt.gameObject.SetActive(false);
			this.servername.gameObject.SetActive(false);
			this.IconBg.color = new Color(0f, 0f, 0f, 0f);
			this.champion.gameObject.SetActive(true);
			this.namebgImg.gameObject.SetActive(false);
			this.islocal = false;
		}
		// Server styling runs after the self or champion branch and overrides its icon background.
		// The player's own club, matched by id and area, gets nameBg[4].
		this.isServer_ = isServer;
		if (isServer)
		{
			this.IconBg.sprite = this.nameBg[3];
			this.namebgImg.gameObject.SetActive(false);
			if (clud.clubId == GM.current.playerClub.id && clud.areaId == CMM.current.user.areaId)
			{
				this.IconBg.sprite = this.nameBg[4];
			}
			this.servername.gameObject.SetActive(true);
			this.servername.text = clud.servername;
		}
		// Ranks 1 to 3 replace the number with medal Img[rank - 1]. Outside server mode they also
		// get name background nameBg[4 + rank], so rank 1 uses nameBg[5] and rank 3 uses
		// nameBg[7], and the name font shrinks to 14.
		if (clud.rank > 0 && clud.rank < 4 && !isChampion)
		{
			this.Img[clud.rank - 1].gameObject.SetActive(true);
			this.RankNumTxt.gameObject.SetActive(false);
			if (!isServer)
			{
				this.namebgImg.gameObject.SetActive(true);
				this.namebgImg.sprite = this.nameBg[4 + clud.rank];
				this.ClubName.fontSize = 14;
			}
		}
		this.rankWorldListInfo_ = clud;
		this.ClubName.text = clud.name;
		this.ClubCombat.text = clud.highest.ToString();
		this.RankNumTxt.text = clud.rank.ToString();
		this.integral.text = clud.atAll.ToString();
		this.timeTxt.text = clud.champion.ToString();
		this.level.text = clud.level.ToString();
		// leagueLevel receives borderId minus 25, so borderId 25 gives E, 27 gives C and 30 gives
		// S.
		this.league.text = this.leagueLevel(clud.borderId - 25);
		UIExtend.CCRemoveAllChildren(this.clubBorderTrans);
		GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId, clud.clubId, clud.areaId));
		this.clubBorder = UnityEngine.Object.Instantiate<GameObject>(original);
		this.clubBorder.transform.SetParent(this.clubBorderTrans.transform, false);
		BorderAvter borderAvter = this.clubBorder.GetComponent<BorderAvter>();
		borderAvter.load(clud.badgeId, MatchType.None, false, true, true);
		if (isServer)
		{
			borderAvter.loadWorldRank(clud.clubId, clud.areaId);
		}
		else
		{
			// Outside server mode, -99 is passed in place of the entry's areaId.
			borderAvter.loadWorldRank(clud.clubId, -99);
		}
		borderAvter.changImg(0.65f, 1.2f);
		UIExtend.CCRemoveAllChildren(this.reward);
		if (clud.rewards != null && clud.rewards.Length != 0)
		{
			int j = 0;
			int rewardCount = clud.rewards.Length;
			while (j < rewardCount)
			{
				// Each reward's type, id and number are converted with Convert.ToInt32 into a new
				// ItemGroupItem, which feeds one CupMatchBoardItem.
				this.rankWorldItem_ = clud.rewards[j];
				ItemGroupItem itemGroupItem = new ItemGroupItem();
				itemGroupItem.type = (ClassType)Convert.ToInt32(this.rankWorldItem_.type);
				itemGroupItem.id = Convert.ToInt32(this.rankWorldItem_.id);
				itemGroupItem.number = Convert.ToInt32(this.rankWorldItem_.number);
				DisplayItem displayItem = CMM.current.ui.show(typeof(CupMatchBoardItem), this.reward) as DisplayItem;
				displayItem.loadData(itemGroupItem);
				j++;
			}
		}
		// Unlike the background test above, the star compares only the club id, not the area.
		this.star_.SetActive(clud.clubId == GM.current.playerClub.id);
		this.setlocalpostion();
	}

	/// <summary>
	/// islocal starts true and is cleared here or by the self and champion branches of load. So the
	/// 4 unit shift of the medals and border happens at most once per object, and only if its first
	/// load was neither self nor champion.
	/// </summary>
	private void setlocalpostion()
	{
		if (this.islocal)
		{
			this.islocal = false;
			this.Img[0].transform.localPosition = new Vector3(this.Img[0].transform.localPosition.x + 4f, this.Img[0].transform.localPosition.y, this.Img[0].transform.localPosition.z);
			this.Img[1].transform.localPosition = new Vector3(this.Img[1].transform.localPosition.x + 4f, this.Img[1].transform.localPosition.y, this.Img[1].transform.localPosition.z);
			this.Img[2].transform.localPosition = new Vector3(this.Img[2].transform.localPosition.x + 4f, this.Img[2].transform.localPosition.y, this.Img[2].transform.localPosition.z);
			this.clubBorderTrans.transform.localPosition = new Vector3(this.clubBorderTrans.transform.localPosition.x + 4f, this.clubBorderTrans.transform.localPosition.y, this.clubBorderTrans.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Maps 0 to 5 onto E, D, C, B, A and S; any other index, negative or above 5, falls back to E.
	/// </summary>
	private string leagueLevel(int levelIndex)
	{
		string result = "E";
		if (levelIndex == 0)
		{
			result = "E";
		}
		if (levelIndex == 1)
		{
			result = "D";
		}
		if (levelIndex == 2)
		{
			result = "C";
		}
		if (levelIndex == 3)
		{
			result = "B";
		}
		if (levelIndex == 4)
		{
			result = "A";
		}
		if (levelIndex == 5)
		{
			result = "S";
		}
		return result;
	}

	/// <summary>
	/// time_ is updated before the server check, so a click on a server row also starts the 0.5
	/// second wait.
	/// </summary>
	private void showEnemyInfoClick()
	{
		if (Time.time - this.time_ < 0.5f)
		{
			return;
		}
		this.time_ = Time.time;
		if (this.isServer_)
		{
			return;
		}
		base.StartCoroutine(this.OnEnemyInfoClick());
	}

	private IEnumerator OnEnemyInfoClick()
	{
		// The club is looked up by the clubId stored from the last load. On a server error nothing
		// is shown.
		GetSocietyClubInfoByIdWrapper @object = new GetSocietyClubInfoByIdWrapper();
		@object.societyClubId = this.rankWorldListInfo_.clubId;
		yield return base.StartCoroutine(@object.sync());
		if (@object.hasServerError)
		{
			yield break;
		}
		@object.syncToMemory();
		// Identity fields come from the ranking row, and the lineup and attributes come from the
		// response. The area is always the current user's areaId, not the row's.
		ArenaClub arenaClub_ = new ArenaClub();
		arenaClub_.id = this.rankWorldListInfo_.clubId;
		arenaClub_.borderId = this.rankWorldListInfo_.borderId;
		arenaClub_.clubName = this.rankWorldListInfo_.name;
		arenaClub_.badgeId = this.rankWorldListInfo_.badgeId;
		arenaClub_.commonAttribute = @object.commonAttribute;
		arenaClub_.tmpTotalCardList = @object.tmpTotalCardList;
		arenaClub_.lineup = @object.lineup;
		arenaClub_.lineupGuest = @object.lineupGuest;
		arenaClub_.lineupGuestCards = @object.lineupGuestCards;
		arenaClub_.lineupCards = @object.lineupCards;
		arenaClub_.clubAreaId = CMM.current.user.areaId;
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<ShareBoard>().loadData(arenaClub_, @object.lineupCards);
		yield break;
	}

	private bool islocal = true;

	[SerializeField]
	protected Text RankNumTxt;

	[SerializeField]
	protected Transform clubBorderTrans;

	[SerializeField]
	protected GameObject clubBorder;

	[SerializeField]
	protected Text ClubName;

	[SerializeField]
	protected Text ClubCombat;

	[SerializeField]
	protected Text level;

	[SerializeField]
	protected Text league;

	[SerializeField]
	protected Text integral;

	[SerializeField]
	protected Button IconBtn;

	[SerializeField]
	protected Image IconBg;

	[SerializeField]
	protected Image[] Img;

	[SerializeField]
	protected Sprite[] nameBg;

	[SerializeField]
	protected Text timeTxt;

	[SerializeField]
	protected Text servername;

	[SerializeField]
	protected Button champion;

	[SerializeField]
	private RectTransform reward;

	[SerializeField]
	private Button recordBtn_;

	[SerializeField]
	protected GameObject star_;

	[SerializeField]
	protected Image namebgImg;

	protected RankWorldListInfo rankWorldListInfo_;

	private RankWorldItem rankWorldItem_;

	private float time_;

	private bool isServer_;
}
