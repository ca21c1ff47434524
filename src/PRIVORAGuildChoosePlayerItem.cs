/*
 * A selectable club row whose toggle feeds the parent choose board's shared selection state.
 * Selecting raises the board's count, id list and level sum; deselecting lowers them. Reaching the
 * cap locks every unselected row, whose overlay button then reports that the entry is full.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAGuildChoosePlayerItem : PRIVORAGuildMemberItem
{
	[SerializeField]
	protected Toggle TogSelect_;

	[SerializeField]
	protected Button TogClick_;

	[SerializeField]
	protected Text leagueText_;

	private PRIVORAGuildChoosePlayerBoard guildChoosePlayerBoard_;

	private void Start()
	{
		TogSelect_.onValueChanged.AddListener(onDataChanged);
		TogClick_.onClick.AddListener(OnTogClick);
		// The board is looked up among the parents once, on the first Start.
		if (guildChoosePlayerBoard_ == null)
		{
			guildChoosePlayerBoard_ = UIExtend.CCFindInParents<PRIVORAGuildChoosePlayerBoard>(base.transform);
		}
	}

	public void loadData(PRIVORASocietyClub societyClub)
	{
		base.loadData(societyClub, 0);
		leagueText_.text = societyClub.leagueName;
	}

	public void ChangeToggleState(bool canSelect)
	{
		// Selected rows keep their toggle usable; an unselected row's overlay button is enabled
		// only while its toggle is locked.
		if (!TogSelect_.isOn)
		{
			TogSelect_.interactable = canSelect;
			TogClick_.enabled = !canSelect;
		}
	}

	private void OnTogClick()
	{
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名人数已满"), 1.5f);
	}

	public virtual void onDataChanged(bool changed)
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (changed)
		{
			guildChoosePlayerBoard_.selectNumber++;
			guildChoosePlayerBoard_.selectClubIDs.Add(societyClub_.id);
			guildChoosePlayerBoard_.RefreshData(true, societyClub_.level);
			if (guildChoosePlayerBoard_.selectNumber >= guildChoosePlayerBoard_.totalSelectNumber)
			{
				guildChoosePlayerBoard_.ChangeState(false);
			}
		}
		else if (guildChoosePlayerBoard_.selectNumber > 0)
		{
			if (guildChoosePlayerBoard_.selectNumber >= guildChoosePlayerBoard_.totalSelectNumber)
			{
				guildChoosePlayerBoard_.ChangeState(true);
			}
			guildChoosePlayerBoard_.selectNumber--;
			guildChoosePlayerBoard_.selectClubIDs.Remove(societyClub_.id);
			guildChoosePlayerBoard_.RefreshData(false, societyClub_.level);
		}
	}

	public void changeTogState(bool isSelect)
	{
		TogSelect_.isOn = isSelect;
	}
}
