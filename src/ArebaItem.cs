/*
 * Fills one arena reward tier row. It clears earlier reward icons, adds one ArenaItemConfirm for
 * each item in the tier's weekly group, and shows highlight effects when the player's cup count
 * falls inside the tier. Awake hides every highlight object first, so only loadDate turns them on.
 * A later loadDate call on the same row never hides them again.
 */
using IFix;
using UnityEngine;

public class ArebaItem : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	protected UnityEngine.RectTransform contentRewards;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Image cupLevelSeclects;

	[UnityEngine.SerializeField]
	protected UnityEngine.UI.Text CupText_;

	[UnityEngine.SerializeField]
	protected UnityEngine.GameObject fx_;

	[UnityEngine.SerializeField]
	protected UnityEngine.GameObject kingFx_;

	[UnityEngine.SerializeField]
	protected UnityEngine.GameObject imageFadeFx_;
	/// <summary>
	/// i indexes the ArenaSettlement array that CCEntityFactory creates on each call.
	/// contentRewards is emptied first so icons from an earlier call do not pile up.
	/// </summary>
	public void loadDate(int i)
	{
		// When IFix reports a patch for this id, the patched body runs and the code below is
		// skipped. Every method in these files follows this pattern.
		if (IFix.WrappersManagerImpl.IsPatched(23603))
		{
			IFix.WrappersManagerImpl.GetPatch(23603).__Gen_Wrap_16(this, i);
			return;
		}
		UIExtend.CCRemoveAllChildren(contentRewards);
		ItemGroupItem[] groupItems = null;
		ArenaSettlement[] settlements = CCEntityFactory.createBySource<ArenaSettlement>();
		groupItems = settlements[i].itemGroupWeek.groupItems;
		for (int j = 0; j < groupItems.Length; j++)
		{
			CMM.current.ui.show<ArenaItemConfirm>(contentRewards).loadData(groupItems[j]);
		}
		// Tier 0 is also highlighted when the player has fewer than 1 cup. For example, cupNumbers
		// 0 highlights tier 0 even if its rankMin is above 0.
		if (GM.current.playerClub.cupNumbers < 1 && i == 0)
		{
			cupLevelSeclects.gameObject.SetActive(true);
			kingFx_.gameObject.SetActive(true);
			imageFadeFx_.gameObject.SetActive(true);
		}
		// Both bounds are inclusive: with rankMin 100 and rankMax 199, counts of 100 and 199 both
		// highlight.
		if (GM.current.playerClub.cupNumbers <= settlements[i].rankMax && GM.current.playerClub.cupNumbers >= settlements[i].rankMin)
		{
			cupLevelSeclects.gameObject.SetActive(true);
			kingFx_.gameObject.SetActive(true);
			imageFadeFx_.gameObject.SetActive(true);
		}
		CupText_.text = settlements[i].rankMin.ToString();
		// fx_ and a sound play only when cupNumberOld is not -99, the count is inside this tier
		// and the old count was below rankMin. For example, old 90 and new 120 in tier 100–199
		// plays the level-up sound.
		if (GM.current.playerClub.cupNumberOld != -99 && GM.current.playerClub.cupNumbers <= settlements[i].rankMax && GM.current.playerClub.cupNumbers >= settlements[i].rankMin && GM.current.playerClub.cupNumberOld < settlements[i].rankMin)
		{
			fx_.gameObject.SetActive(true);
			if (GM.current.playerClub.cupNumberOld > GM.current.playerClub.cupNumbers)
			{
				CMM.current.playSoundEffect("Audio/ArenaMatchLevelDown");
			}
			else if (GM.current.playerClub.cupNumberOld < GM.current.playerClub.cupNumbers)
			{
				CMM.current.playSoundEffect("Audio/clubLevelUp");
			}
		}
	}
	private void Awake()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23607))
		{
			IFix.WrappersManagerImpl.GetPatch(23607).__Gen_Wrap_2(this);
			return;
		}
		cupLevelSeclects.gameObject.SetActive(false);
		kingFx_.gameObject.SetActive(false);
		imageFadeFx_.gameObject.SetActive(false);
		fx_.gameObject.SetActive(false);
	}
}
