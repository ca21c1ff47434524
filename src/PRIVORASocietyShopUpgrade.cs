using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Extends the level display with an upgrade button shown only for society privilege id 1 or 2.
/// Start wires the click, and LoadData refreshes the inherited progress view and the button's
/// visibility and colors. A click below max level opens the upgrade board. At max level it shows
/// the club level needed for the next shop level, or a fully upgraded message when no matching
/// limit row exists.
/// </summary>
public class PRIVORASocietyShopUpgrade : PRIVORASocietyShopProgress
{
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12196))
		{
			IFix.WrappersManagerImpl.GetPatch(12196).__Gen_Wrap_2(this);
			return;
		}
		// The listener is added once here, so repeated LoadData calls do not stack extra handlers.
		this.buttonUpgrade_.onClick.AddListener(new UnityAction(this.OnUpgradeClick));
	}

	public override void LoadData()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12201))
		{
			IFix.WrappersManagerImpl.GetPatch(12201).__Gen_Wrap_2(this);
			return;
		}
		base.LoadData();
		int privilegeId = DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId;
		if (privilegeId != 1 && privilegeId != 2)
		{
			this.buttonUpgrade_.gameObject.SetActive(false);
			return;
		}
		this.buttonUpgrade_.gameObject.SetActive(true);
		// At max level both the button image and its label turn black. Otherwise the image is
		// white and the label uses a fixed RGB color.
		this.buttonUpgrade_.image.color = (DFCGM.current.PRIVORAPlayerClub.isMaxLevel ? Color.black : Color.white);
		this.buttonUpgrade_.GetComponentInChildren<Text>().color = (DFCGM.current.PRIVORAPlayerClub.isMaxLevel ? Color.black : new Color(0.07450981f, 0.078431375f, 0.28627452f));
	}

	private void OnUpgradeClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12197))
		{
			IFix.WrappersManagerImpl.GetPatch(12197).__Gen_Wrap_2(this);
			return;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		if (DFCGM.current.PRIVORAPlayerClub.isMaxLevel)
		{
			// Finds the limit row whose shopLevel is one past maxLevel; for example, maxLevel 5
			// selects the row with shopLevel 6. That row's id is then shown as the required club
			// level.
			PRIVORAShopSocietyLevelLimit dfcshopSocietyLevelLimit = Enumerable.FirstOrDefault<PRIVORAShopSocietyLevelLimit>(PRIVORAEntityFactory.createBySource<PRIVORAShopSocietyLevelLimit>(), (PRIVORAShopSocietyLevelLimit limit) => limit.shopLevel == DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.maxLevel + 1);
			if (dfcshopSocietyLevelLimit != null)
			{
				// The format key is localized, filled with the two numbers, and the formatted
				// result goes through DFClocalize again.
				CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format(DFCI.DFClocalize("需要升级公会等级到{0}级，才能升级公会商店到{1}级！"), dfcshopSocietyLevelLimit.id, dfcshopSocietyLevelLimit.shopLevel)), 1.5f);
				return;
			}
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会商店已满级！"), 1.5f);
			return;
		}
		else
		{
			// The board is created under this object's parent transform, not under this object.
			CMM.current.ui.show<PRIVORASocietyShopUpgradeBoard>("Prefabs/UI/Shop/", base.transform.parent);
		}
	}

	public void __callBase_LoadData()
	{
		base.LoadData();
	}

	[SerializeField]
	protected Button buttonUpgrade_;
}
