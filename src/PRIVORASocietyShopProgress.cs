using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a level label, a progress slider and a detail text from the club's society shop level and
/// the next level's required experience. Subclasses call LoadData to refresh the display.
/// </summary>
public class PRIVORASocietyShopProgress : MonoBehaviour
{
	public virtual void LoadData()
	{
		if (IFix.WrappersManagerImpl.IsPatched(7824))
		{
			IFix.WrappersManagerImpl.GetPatch(7824).__Gen_Wrap_2(this);
			return;
		}
		// With no next-level info the method returns before touching any widget, so earlier values
		// stay on screen.
		PRIVORASocietyShopLevel nextLevelInfo = DFCGM.current.PRIVORAPlayerClub.GetNextLevelInfo();
		if (nextLevelInfo == null)
		{
			return;
		}
		this.levelIconText_.text = DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.level.ToString();
		// A totalExp of zero would divide by zero, so the slider is set to 0. Otherwise, for
		// example, 30 exp of 120 gives a fill of 0.25.
		if (nextLevelInfo.totalExp == 0)
		{
			this.levelProgress_.value = 0f;
		}
		else
		{
			this.levelProgress_.value = (float)DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.exp / (float)nextLevelInfo.totalExp;
		}
		// The detail text is hidden at max level and only formatted otherwise, for example
		// "Lv.3(30/120)".
		this.levelText_.gameObject.SetActive(!DFCGM.current.PRIVORAPlayerClub.isMaxLevel);
		if (!DFCGM.current.PRIVORAPlayerClub.isMaxLevel)
		{
			this.levelText_.text = string.Format("Lv.{0}({1}/{2})", DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.level, DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.exp, nextLevelInfo.totalExp);
		}
	}

	[SerializeField]
	protected Text levelIconText_;

	[SerializeField]
	protected Slider levelProgress_;

	[SerializeField]
	protected Text levelText_;
}
