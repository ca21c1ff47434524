/*
 * Shows one selectable guild member in the player-choice list and keeps the owning board's
 * selection state in step with its toggle. Each toggle change updates the board's count, selected
 * ids and cost, and locks or unlocks the unselected rows when the slot limit is reached or left.
 */
using System.Collections.Generic;
using IFix;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildChoosePlayerItem : GuildMemberItem
{
	private void Start()
	{
		this.TogSelect_.onValueChanged.AddListener(new UnityAction<bool>(this.onDataChanged));
		this.TogClick_.onClick.AddListener(new UnityAction(this.OnTogClick));
		if (this.guildChoosePlayerBoard_ == null)
		{
			// The owning board is found by walking up the hierarchy, so the item must sit under a
			// GuildChoosePlayerBoard.
			this.guildChoosePlayerBoard_ = UIExtend.CCFindInParents<GuildChoosePlayerBoard>(base.transform);
		}
	}

	public new void loadData(SocietyClub societyClub)
	{
		base.loadData(societyClub, 0);
	}

	public void ChangeToggleState(bool canSelect)
	{
		// Selected rows are left alone so they can still be deselected; unselected rows are
		// locked, and the overlay button that shows the full message is enabled.
		if (!this.TogSelect_.isOn)
		{
			this.TogSelect_.interactable = canSelect;
			this.TogClick_.enabled = !canSelect;
		}
	}

	private void OnTogClick()
	{
		CMM.current.ui.showSingletonMessage("报名人数已满", 1.5f);
	}

	public virtual void onDataChanged(bool changed)
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Selecting increments the count before RefreshData, so the label shows the new remainder.
		if (changed)
		{
			this.guildChoosePlayerBoard_.SelectNumber++;
			this.guildChoosePlayerBoard_.SelectClubIDs.Add(this.societyClub_.id);
			this.guildChoosePlayerBoard_.RefreshData(true, this.societyClub_.highest);
			if (this.guildChoosePlayerBoard_.SelectNumber >= this.guildChoosePlayerBoard_.TotalSelectNumber)
			{
				this.guildChoosePlayerBoard_.ChangeState(false);
			}
		}
		else if (this.guildChoosePlayerBoard_.SelectNumber > 0)
		{
			// The full check runs before the decrement, so the rows unlock only when this
			// deselection drops the count below the limit.
			if (this.guildChoosePlayerBoard_.SelectNumber >= this.guildChoosePlayerBoard_.TotalSelectNumber)
			{
				this.guildChoosePlayerBoard_.ChangeState(true);
			}
			this.guildChoosePlayerBoard_.SelectNumber--;
			this.guildChoosePlayerBoard_.SelectClubIDs.Remove(this.societyClub_.id);
			this.guildChoosePlayerBoard_.RefreshData(false, this.societyClub_.highest);
		}
	}

	public void changeTogState(bool isSelect)
	{
		this.TogSelect_.isOn = isSelect;
	}

	[SerializeField]
	protected Toggle TogSelect_;

	[SerializeField]
	protected Button TogClick_;

	private GuildChoosePlayerBoard guildChoosePlayerBoard_;
}
