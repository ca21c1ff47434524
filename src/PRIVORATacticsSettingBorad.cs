/*
 * Shows a tactics panel where the player picks an attack and a defense tactic, plus a pass style
 * (AI, Head or Ground) for each wing attack. Awake loads the saved pass-style codes from
 * PlayerPrefs, keyed per channel, area, account and club, and picks the home or guest array as
 * `data`. Start reads the current tactics from the enclosing lineup board and refreshes the
 * toggles, labels and pass buttons. Toggle changes go through Change and ChangeData, and
 * pass-button clicks cycle the style and save both arrays at once. Close and Continue write the
 * tactics back, either after a server sync or directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORATacticsSettingBorad : PRIVORAMaskBehaviour
{
	/// <summary>
	/// The default values 0 to 3 line up with the 1/2/3 codes stored in the pass arrays, but those
	/// codes are decoded through showAttackType, not by casting.
	/// </summary>
	public enum PRIVORATacticsPassBallType
	{
		None,
		AI,
		Head,
		Ground
	}

	[SerializeField]
	protected Button closeButton_;

	[SerializeField]
	protected Text attackTxt_;

	/// <summary>
	/// Indexed like passBallBtns_: 0 is Side, 1 is Left and 2 is Right.
	/// </summary>
	[SerializeField]
	protected Text[] passBallTxts;

	[SerializeField]
	protected Text defensekTxt_;

	[SerializeField]
	protected string[] attackDescTxt_;

	[SerializeField]
	protected string[] defensekDescTxt_;

	[SerializeField]
	protected PRIVORAToggleGroupController toggles1_;

	[SerializeField]
	protected PRIVORAToggleGroupController toggles2_;

	/// <summary>
	/// Each button must have at least three entries. The buttons start disabled in
	/// loadpassBallData, and showPassBallBtn enables only the one for the current wing.
	/// </summary>
	[SerializeField]
	protected Button[] passBallBtns_;

	[SerializeField]
	protected Image tacticsImg_;

	/// <summary>
	/// Parallel to Object_: slots 0–4 are attack options and slots from 5 on are defense options.
	/// At each slot exactly one of the pair is shown.
	/// </summary>
	[SerializeField]
	protected GameObject[] txtObject_;

	[SerializeField]
	protected GameObject[] Object_;

	[SerializeField]
	protected Button ContinueBtn;

	/// <summary>
	/// The detailed attack, which carries the wing and pass style. attackTypeMax is its broad
	/// category and must be recomputed by getAttackMaxType whenever attackType changes.
	/// </summary>
	protected PRIVORATacticsAttackType attackType;

	protected PRIVORATacticsAttackMaxType attackTypeMax;

	protected PRIVORATacticsDefenseType defenseType;

	protected bool isAlreadyCopyLineup;

	private PRIVORALineupBoard lineupBoard_;

	/// <summary>
	/// Five codes per array. Slots 1, 3 and 4 hold the pass style for Side, Left and Right as 1=AI,
	/// 2=Head, 3=Ground. Slots 0 and 2 are never read.
	/// </summary>
	private int[] HomeData;

	private int[] GuestData;

	/// <summary>
	/// Holds the same array reference as HomeData or GuestData, so writes through it change that
	/// array. That array is the one later saved.
	/// </summary>
	private int[] data;

	/// <summary>
	/// Counts calls to Change.
	/// </summary>
	private int index;

	private void Awake()
	{
		// This runs before Start, so `data` exists before any toggle or pass click can index it.
		loadpassBallData();
		closeButton_.onClick.AddListener(closeClick);
		ContinueBtn.onClick.AddListener(ContinueBtnClick);
	}

	protected void loadpassBallData()
	{
		string tacticsSettingData = getTacticsSettingData();
		// PlayerPrefs returns an empty string when the key is missing, which leads to the defaults
		// below.
		if (!tacticsSettingData.Equals(""))
		{
			SimpleJson.JsonObject arg = SimpleJson.SimpleJson.DeserializeObject(tacticsSettingData) as SimpleJson.JsonObject;
			string homeDataText = arg["HomeData"].ToString();
			string guestDataText;
			if (homeDataText != "")
			{
				string[] homeParts = homeDataText.Split(',');
				// Saved text ends with a comma, so "0,1,0,1,1," splits into six parts with an
				// empty last one and gives a count of 5. A text without the trailing comma keeps
				// all its parts.
				int homeCount = homeParts.Length - 1;
				if (homeParts[homeCount] != "")
				{
					homeCount = homeParts.Length;
				}
				HomeData = new int[homeCount];
				for (int i = 0; i < homeCount; i++)
				{
					HomeData[i] = int.Parse(homeParts[i]);
				}
			}
			else
			{
				// The defaults put AI (code 1) on every wing slot.
				HomeData = new int[5]
				{
					0,
					1,
					0,
					1,
					1
				};
			}
			guestDataText = arg["GuestData"].ToString();
			if (guestDataText != null)
			{
				string[] guestParts = guestDataText.Split(',');
				int guestCount = guestParts.Length - 1;
				if (guestParts[guestCount] != "")
				{
					guestCount = guestParts.Length;
				}
				GuestData = new int[guestCount];
				for (int j = 0; j < guestCount; j++)
				{
					GuestData[j] = int.Parse(guestParts[j]);
				}
			}
			else
			{
				GuestData = new int[5]
				{
					0,
					1,
					0,
					1,
					1
				};
			}
		}
		else
		{
			HomeData = new int[5]
			{
				0,
				1,
				0,
				1,
				1
			};
			GuestData = new int[5]
			{
				0,
				1,
				0,
				1,
				1
			};
		}
		// A guest club edits GuestData and a home club edits HomeData, and only that array is
		// changed by clicks.
		if (DFCGM.current.PRIVORAPlayerClub.isGuest)
		{
			data = GuestData;
		}
		else
		{
			data = HomeData;
		}
		for (int k = 0; k < passBallBtns_.Length; k++)
		{
			passBallBtns_[k].onClick.AddListener(passBallClick);
			passBallBtns_[k].interactable = false;
		}
	}

	public static int StrToInt(string str)
	{
		return int.Parse(str);
	}

	private void Start()
	{
		// The board must sit under a PRIVORALineupBoard, since the current tactics are read from
		// its lineup data.
		lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();
		attackType = lineupBoard_.getLineupData().newTacticsAttackId;
		defenseType = lineupBoard_.getLineupData().newTacticsDefendId;
		// Both LoadData and showPassBallBtn read attackTypeMax, so it has to be derived first.
		getAttackMaxType();
		LoadData(attackTypeMax, defenseType);
		showPassBallBtn();
	}

	public virtual void Change()
	{
		// The first two calls only bump the counter (index 0 and 1). From the third call on, each
		// call applies the toggles through ChangeData.
		if (index > 1)
		{
			ChangeData();
		}
		index++;
	}

	public void LoadData(PRIVORATacticsAttackMaxType attackTypeMax, PRIVORATacticsDefenseType defensekType)
	{
		// The enum's numeric value minus one gives both the toggle position and the description
		// index, so a value of 1 selects toggle 0 and description 0.
		toggles1_.reFresh(Convert.ToInt32(attackTypeMax) - 1);
		toggles2_.reFresh(Convert.ToInt32(defensekType) - 1);
		showPassBallTypeText();
		attackTxt_.text = DFCI.TechnicalTermlocalize(attackDescTxt_[Convert.ToInt32(attackTypeMax) - 1]);
		defensekTxt_.text = DFCI.TechnicalTermlocalize(defensekDescTxt_[Convert.ToInt32(defensekType) - 1]);
		SetTxtActive(Convert.ToInt32(attackTypeMax) - 1, Convert.ToInt32(defensekType) - 1);
	}

	public void SetTxtActive(int index1, int index2)
	{
		// Example: with index1=2 and index2=1, slot 2 and slot 6 show their Object_ and hide their
		// text, and every other slot shows its text. Object_ must be at least as long as
		// txtObject_.
		for (int i = 0; i < txtObject_.Length; i++)
		{
			if (i < 5)
			{
				txtObject_[i].gameObject.SetActive(index1 != i);
				Object_[i].gameObject.SetActive(index1 == i);
			}
			else
			{
				txtObject_[i].gameObject.SetActive(index2 + 5 != i);
				Object_[i].gameObject.SetActive(index2 + 5 == i);
			}
		}
	}

	private bool checkSkill(int[] cardStartingIds)
	{
		bool hasSkillCard = false;
		// Returns true at the first starting card whose first skill id is in the listed set. Ids
		// with no matching card in the club are logged as "null" and skipped.
		for (int i = 0; i < cardStartingIds.Length; i++)
		{
			int cardId = cardStartingIds[i];
			PRIVORACard privoRaCard = DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault((PRIVORACard a) => a.id == cardId);
			Debug.Log("card:" + (privoRaCard != null ? privoRaCard.name : "null"));
			if (privoRaCard != null && (privoRaCard.skillId1 == 1009 || privoRaCard.skillId1 == 1109 || privoRaCard.skillId1 == 1034 || privoRaCard.skillId1 == 1134))
			{
				hasSkillCard = true;
				break;
			}
		}
		return hasSkillCard;
	}

	public void showPassBallBtn()
	{
		// Middle and LongPass have no pass style, so the else branch disables all three buttons.
		if (attackTypeMax == PRIVORATacticsAttackMaxType.Side)
		{
			passBallBtns_[0].interactable = true;
			passBallBtns_[1].interactable = false;
			passBallBtns_[2].interactable = false;
		}
		else if (attackTypeMax == PRIVORATacticsAttackMaxType.Left)
		{
			passBallBtns_[0].interactable = false;
			passBallBtns_[1].interactable = true;
			passBallBtns_[2].interactable = false;
		}
		else if (attackTypeMax == PRIVORATacticsAttackMaxType.Right)
		{
			passBallBtns_[0].interactable = false;
			passBallBtns_[1].interactable = false;
			passBallBtns_[2].interactable = true;
		}
		else
		{
			passBallBtns_[0].interactable = false;
			passBallBtns_[1].interactable = false;
			passBallBtns_[2].interactable = false;
		}
	}

	private string rushPassBall(PRIVORATacticsPassBallType passBallType)
	{
		string result = "";
		// None, or any unlisted value, returns an empty string.
		switch (passBallType)
		{
		case PRIVORATacticsPassBallType.AI:
			result = DFCI.TechnicalTermlocalize("智能");
			break;
		case PRIVORATacticsPassBallType.Head:
			result = DFCI.TechnicalTermlocalize("头球");
			break;
		case PRIVORATacticsPassBallType.Ground:
			result = DFCI.TechnicalTermlocalize("地面");
			break;
		}
		return result;
	}

	private void showPassBallTypeText()
	{
		Text text = null;
		PRIVORATacticsPassBallType passBallType = PRIVORATacticsPassBallType.None;
		// The first switch derives the pass style and the second picks the label for the wing.
		// Middle and LongPass match neither, so text stays null and no label is written. Labels of
		// other wings keep their earlier text.
		switch (attackType)
		{
		case PRIVORATacticsAttackType.LeftAI:
		case PRIVORATacticsAttackType.RightAI:
		case PRIVORATacticsAttackType.SideAI:
			passBallType = PRIVORATacticsPassBallType.AI;
			break;
		case PRIVORATacticsAttackType.LeftHead:
		case PRIVORATacticsAttackType.RightHead:
		case PRIVORATacticsAttackType.SideHead:
			passBallType = PRIVORATacticsPassBallType.Head;
			break;
		case PRIVORATacticsAttackType.LeftGround:
		case PRIVORATacticsAttackType.RightGround:
		case PRIVORATacticsAttackType.SideGround:
			passBallType = PRIVORATacticsPassBallType.Ground;
			break;
		}
		switch (attackType)
		{
		case PRIVORATacticsAttackType.SideAI:
		case PRIVORATacticsAttackType.SideHead:
		case PRIVORATacticsAttackType.SideGround:
			text = passBallTxts[0];
			break;
		case PRIVORATacticsAttackType.LeftAI:
		case PRIVORATacticsAttackType.LeftHead:
		case PRIVORATacticsAttackType.LeftGround:
			text = passBallTxts[1];
			break;
		case PRIVORATacticsAttackType.RightAI:
		case PRIVORATacticsAttackType.RightHead:
		case PRIVORATacticsAttackType.RightGround:
			text = passBallTxts[2];
			break;
		}
		if (null != text)
		{
			text.text = rushPassBall(passBallType);
		}
	}

	protected void getAttackMaxType()
	{
		// Any attack type not listed leaves attackTypeMax at its previous value.
		switch (attackType)
		{
		case PRIVORATacticsAttackType.Middle:
			attackTypeMax = PRIVORATacticsAttackMaxType.Middle;
			break;
		case PRIVORATacticsAttackType.LongPass:
			attackTypeMax = PRIVORATacticsAttackMaxType.LongPass;
			break;
		case PRIVORATacticsAttackType.SideAI:
		case PRIVORATacticsAttackType.SideHead:
		case PRIVORATacticsAttackType.SideGround:
			attackTypeMax = PRIVORATacticsAttackMaxType.Side;
			break;
		case PRIVORATacticsAttackType.RightAI:
		case PRIVORATacticsAttackType.RightHead:
		case PRIVORATacticsAttackType.RightGround:
			attackTypeMax = PRIVORATacticsAttackMaxType.Right;
			break;
		case PRIVORATacticsAttackType.LeftAI:
		case PRIVORATacticsAttackType.LeftHead:
		case PRIVORATacticsAttackType.LeftGround:
			attackTypeMax = PRIVORATacticsAttackMaxType.Left;
			break;
		}
	}

	protected void showAttackType(int passBallType, PRIVORATacticsAttackMaxType attackMaxType)
	{
		// Codes 1, 2 and 3 map to AI, Head and Ground. Any other code, such as 0, leaves
		// attackType unchanged. Example: data[3]=2 with Left gives LeftHead.
		switch (attackMaxType)
		{
		case PRIVORATacticsAttackMaxType.Middle:
			attackType = PRIVORATacticsAttackType.Middle;
			break;
		case PRIVORATacticsAttackMaxType.LongPass:
			attackType = PRIVORATacticsAttackType.LongPass;
			break;
		case PRIVORATacticsAttackMaxType.Side:
			switch (passBallType)
			{
			case 1:
				attackType = PRIVORATacticsAttackType.SideAI;
				break;
			case 2:
				attackType = PRIVORATacticsAttackType.SideHead;
				break;
			case 3:
				attackType = PRIVORATacticsAttackType.SideGround;
				break;
			}
			break;
		case PRIVORATacticsAttackMaxType.Right:
			switch (passBallType)
			{
			case 1:
				attackType = PRIVORATacticsAttackType.RightAI;
				break;
			case 2:
				attackType = PRIVORATacticsAttackType.RightHead;
				break;
			case 3:
				attackType = PRIVORATacticsAttackType.RightGround;
				break;
			}
			break;
		case PRIVORATacticsAttackMaxType.Left:
			switch (passBallType)
			{
			case 1:
				attackType = PRIVORATacticsAttackType.LeftAI;
				break;
			case 2:
				attackType = PRIVORATacticsAttackType.LeftHead;
				break;
			case 3:
				attackType = PRIVORATacticsAttackType.LeftGround;
				break;
			}
			break;
		}
	}

	private void saveTacticsSettingData(int[] passBallHome, int[] passBallGuest)
	{
		SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
		string value = "";
		string value2 = "";
		for (int i = 0; i < passBallHome.Length; i++)
		{
			value = value + passBallHome[i] + ",";
		}
		for (int j = 0; j < passBallGuest.Length; j++)
		{
			value2 = value2 + passBallGuest[j] + ",";
		}
		jsonObject["HomeData"] = value;
		jsonObject["GuestData"] = value2;
		PlayerPrefs.SetString("TacticsSettingData_" + getUniqueId(), jsonObject.ToString());
		PlayerPrefs.Save();
	}

	private string getTacticsSettingData()
	{
		return PlayerPrefs.GetString("TacticsSettingData_" + getUniqueId());
	}

	private string getUniqueId()
	{
		return $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}_{DFCGM.current.PRIVORAPlayerClub.id}";
	}

	public virtual void ChangeData()
	{
		// toggles1_ position plus one selects the category: 1 Middle, 2 Side, 3 LongPass, 4 Left,
		// 5 Right. Side is checked on its own. When it matches, the else-if chain below finds no
		// match and falls through to the refresh.
		if (2 == toggles1_.GetToggleIndex() + 1)
		{
			showAttackType(data[1], PRIVORATacticsAttackMaxType.Side);
		}
		if (4 == toggles1_.GetToggleIndex() + 1)
		{
			showAttackType(data[3], PRIVORATacticsAttackMaxType.Left);
		}
		else if (5 == toggles1_.GetToggleIndex() + 1)
		{
			showAttackType(data[4], PRIVORATacticsAttackMaxType.Right);
		}
		else if (1 == toggles1_.GetToggleIndex() + 1)
		{
			// Reselecting Middle with an unchanged defense exits before the refresh and before the
			// change flag is set. The wing branches have no such check.
			if (attackType == PRIVORATacticsAttackType.Middle && (int)defenseType == toggles2_.GetToggleIndex() + 1)
			{
				return;
			}
			attackType = PRIVORATacticsAttackType.Middle;
		}
		else if (3 == toggles1_.GetToggleIndex() + 1)
		{
			if (attackType == PRIVORATacticsAttackType.LongPass && (int)defenseType == toggles2_.GetToggleIndex() + 1)
			{
				return;
			}
			attackType = PRIVORATacticsAttackType.LongPass;
		}
		getAttackMaxType();
		showPassBallBtn();
		// The defense value is the toggles2_ position plus one, the inverse of the minus one in
		// LoadData.
		defenseType = (PRIVORATacticsDefenseType)(toggles2_.GetToggleIndex() + 1);
		LoadData(attackTypeMax, defenseType);
		// The flag is raised whenever this method gets past the early returns, even if the wing
		// tactic is unchanged.
		if (!DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup)
		{
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
		}
	}

	private void passBallClick()
	{
		// Each click cycles the wing's style AI → Head → Ground → AI and stores the matching code
		// in that wing's slot of `data`. An attack from another category resets to AI.
		// attackTypeMax is left as is, because the wing does not change.
		if (2 == toggles1_.GetToggleIndex() + 1)
		{
			if (attackType == PRIVORATacticsAttackType.SideAI)
			{
				attackType = PRIVORATacticsAttackType.SideHead;
				data[1] = 2;
			}
			else if (attackType == PRIVORATacticsAttackType.SideHead)
			{
				attackType = PRIVORATacticsAttackType.SideGround;
				data[1] = 3;
			}
			else if (attackType == PRIVORATacticsAttackType.SideGround)
			{
				attackType = PRIVORATacticsAttackType.SideAI;
				data[1] = 1;
			}
			else
			{
				attackType = PRIVORATacticsAttackType.SideAI;
				data[1] = 1;
			}
		}
		if (4 == toggles1_.GetToggleIndex() + 1)
		{
			if (attackType == PRIVORATacticsAttackType.LeftAI)
			{
				attackType = PRIVORATacticsAttackType.LeftHead;
				data[3] = 2;
			}
			else if (attackType == PRIVORATacticsAttackType.LeftHead)
			{
				attackType = PRIVORATacticsAttackType.LeftGround;
				data[3] = 3;
			}
			else if (attackType == PRIVORATacticsAttackType.LeftGround)
			{
				attackType = PRIVORATacticsAttackType.LeftAI;
				data[3] = 1;
			}
			else
			{
				attackType = PRIVORATacticsAttackType.LeftAI;
				data[3] = 1;
			}
		}
		else if (5 == toggles1_.GetToggleIndex() + 1)
		{
			if (attackType == PRIVORATacticsAttackType.RightAI)
			{
				attackType = PRIVORATacticsAttackType.RightHead;
				data[4] = 2;
			}
			else if (attackType == PRIVORATacticsAttackType.RightHead)
			{
				attackType = PRIVORATacticsAttackType.RightGround;
				data[4] = 3;
			}
			else if (attackType == PRIVORATacticsAttackType.RightGround)
			{
				attackType = PRIVORATacticsAttackType.RightAI;
				data[4] = 1;
			}
			else
			{
				attackType = PRIVORATacticsAttackType.RightAI;
				data[4] = 1;
			}
		}
		// The other side's array is passed unchanged, so both arrays are rewritten on every click,
		// before any Close or Continue.
		if (DFCGM.current.PRIVORAPlayerClub.isGuest)
		{
			saveTacticsSettingData(HomeData, data);
		}
		else
		{
			saveTacticsSettingData(data, GuestData);
		}
		showPassBallTypeText();
	}

	private void closeClick()
	{
		// When toServer() is true, the lineup data is updated and the panel closed only after the
		// sync coroutine succeeds. Otherwise both happen right away.
		if (DFCGM.current.PRIVORAPlayerClub.toServer())
		{
			StartCoroutine(IECloseChlik());
			return;
		}
		lineupBoard_.getLineupData().newTacticsAttackId = attackType;
		lineupBoard_.getLineupData().newTacticsDefendId = defenseType;
		base.transform.PRIVORAClose();
	}

	public void ContinueBtnClick()
	{
		if (DFCGM.current.PRIVORAPlayerClub.toServer())
		{
			StartCoroutine(IECloseChlik());
			return;
		}
		lineupBoard_.getLineupData().newTacticsAttackId = attackType;
		lineupBoard_.getLineupData().newTacticsDefendId = defenseType;
		base.transform.PRIVORAClose();
	}

	private IEnumerator IECloseChlik()
	{
		PRIVORASetLineupNewTacticsAttackIdWrapper wrapper = new PRIVORASetLineupNewTacticsAttackIdWrapper();
		wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		wrapper.isTeamMateLineup = DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup ? 1 : 0;
		wrapper.attackId = attackType;
		wrapper.defendId = defenseType;
		yield return StartCoroutine(wrapper.sync());
		// On a server error nothing is written and the panel stays open.
		if (!wrapper.hasServerError)
		{
			wrapper.syncToMemory();
			lineupBoard_.getLineupData().newTacticsAttackId = attackType;
			lineupBoard_.getLineupData().newTacticsDefendId = defenseType;
			base.transform.PRIVORAClose();
		}
	}
}
