/*
 * Lets the user choose which society clubs receive a red packet. LoadData sorts the clubs by
 * highest in descending order and creates one item for each. Only clubs whose weekDiamond is below
 * maxWeekDiamond join AllClubIDs and the item list that the select-all toggle drives. Confirm
 * hands SelectClubIDs to the player club, asks a sibling SendRedPacketBoard to refresh its count,
 * then closes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RedPacketChoosePlayerBoard : CCMaskBehaviour {
	[SerializeField]
	protected Button CloseButton_;
	[SerializeField]
	protected Button BtnConfirm_;
	[SerializeField]
	protected Toggle TogAllSelect_;
	[SerializeField]
	protected RectTransform contentTrans_;

	/// <summary>
	/// The select-all toggle fills this list from AllClubIDs, and confirming passes this same list
	/// to the player club.
	/// </summary>
	[HideInInspector]
	public List<int> SelectClubIDs;
	private List<int> AllClubIDs;
	private List<RedPacketChoosePlayerItem> RedPacketChoosePlayerItems;

	void Awake () {
		CloseButton_.onClick.AddListener(OnCloseClick);
		BtnConfirm_.onClick.AddListener(OnConfirmClick);
		TogAllSelect_.onValueChanged.AddListener(onDataChanged);
		AllClubIDs = new List<int>();
		SelectClubIDs = new List<int>();
		RedPacketChoosePlayerItems = new List<RedPacketChoosePlayerItem>();
	}
	
	public void LoadData(SocietyClub[] sClubs, int maxWeekDiamond) {
		StartCoroutine(IELoadData(sClubs, maxWeekDiamond));
	}

	IEnumerator IELoadData(SocietyClub[] sClubs, int maxWeekDiamond) {
		var allClubs = sClubs.OrderByDescending(a => a.highest).ToArray();
		UIExtend.CCRemoveAllChildren(contentTrans_);
		AllClubIDs.Clear();
		RedPacketChoosePlayerItems.Clear();
		for (int i = 0, max = allClubs.Length; i < max; i++) {
			SocietyClub club = allClubs[i];
			var item = CMM.current.ui.show<RedPacketChoosePlayerItem>(contentTrans_);
			// Clubs at or above the limit still get an item but are left out of select-all. With a
			// limit of 100, a club at 100 is excluded and one at 99 is included.
			if (club.weekDiamond < maxWeekDiamond) {
				AllClubIDs.Add(club.id);
                RedPacketChoosePlayerItems.Add(item);
			}
			item.loadData(club, maxWeekDiamond);
			yield return null;
		}
	}

	public void onDataChanged(bool changed) {
		// 切换声音
		CMM.current.playSoundEffect("Audio/hitButton");
		// Clearing first means unchecking empties the selection. Checking replaces it with every
		// eligible ID, so the toggle never adds duplicates.
		SelectClubIDs.Clear();
		ChangeAllItemState(changed);
		if (changed) {
			SelectClubIDs.AddRange(AllClubIDs);
		}
	}

	public void ChangeAllItemState(bool isSelect) {
		int max = RedPacketChoosePlayerItems.Count;
        for (int i = 0; i < max; i++) {
            RedPacketChoosePlayerItems[i].changeTogState(isSelect);
        }
	}

	void OnCloseClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		this.transform.CCClose (true);
	}

	protected void OnConfirmClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// An empty selection keeps the board open with a prompt.
		if(SelectClubIDs.Count == 0) {
			CMM.current.ui.showSingletonMessage("请选择会员！", 1.5f);
			return;
		}
		// Assigns the list reference, not a copy.
		GM.current.playerClub.selectSendClubIDs = SelectClubIDs;
		// The send board is searched for under this board's parent; if none is found, the board
		// simply closes.
		SendRedPacketBoard sb = this.transform.parent.GetComponentInChildren<SendRedPacketBoard>();
		if (sb != null) {
			sb.RefreshCount();
		}
		this.transform.CCClose(true);
	}
}
