/*
 * Shows the odds and cost of raising the card shop one level, and runs the upgrade request.
 * loadData(board) stores the buy-card board and fills the current and next-level texts from the
 * player club. Clicking level-up checks qualification and funds, then a coroutine syncs with the
 * server and hands the new card list back to the stored board before closing. The board passed to
 * loadData must be set before a level-up can succeed, because the coroutine calls it without a
 * null check.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACardShopLevelUpBoard : MonoBehaviour
{
	private void Start()
	{
		levelUpBtn.onClick.AddListener(levelUpClick);
		closeBtn.onClick.AddListener(closeClick);
	}

	/// <summary>
	/// Must be called before a level-up click, since the coroutine refreshes the board stored here.
	/// </summary>
	public void loadData(PRIVORABuyCardItemBoard privoRaBuyCardItemBoard)
	{
		privoRaBuyCardItemBoard_ = privoRaBuyCardItemBoard;
		loadData();
	}

	private void loadData()
	{
		// When richMatch is 1 the rich-match odds table is used; any other value uses the normal
		// one. The same choice is made again for the next level and for the cost.
		if (DFCGM.current.PRIVORAPlayerClub.richMatch == 1)
		{
			probab = PRIVORAEntityFactory.create<QualifyRichMatchRandomCard>(DFCGM.current.PRIVORAPlayerClub.curCardShopLevel);
		}
		else
		{
			probab = PRIVORAEntityFactory.create<QualifyRandomCard>(DFCGM.current.PRIVORAPlayerClub.curCardShopLevel);
		}
		starTxt.text = string.Format("<color=#daba13>{0}%</color> ", probab.orangeWeight);
		diamondTxt.text = string.Format("<color=#d1d1dd>{0}%</color> ", probab.diamondWeight);
		godTxt.text = string.Format("<color=#a1b0f5>{0}%</color> ", probab.godWeight);
		levelTxt.text = "Lv." + DFCGM.current.PRIVORAPlayerClub.curCardShopLevel;
		int nextLevel = DFCGM.current.PRIVORAPlayerClub.curCardShopLevel + 1;
		// At the top level this block is skipped, so the next-level texts and money keep whatever
		// they held before (money starts at 0).
		if (nextLevel <= DFCGM.current.PRIVORAPlayerClub.maxCardShopLevel)
		{
			if (DFCGM.current.PRIVORAPlayerClub.richMatch == 1)
			{
				probabNext = PRIVORAEntityFactory.create<QualifyRichMatchRandomCard>(nextLevel);
			}
			else
			{
				probabNext = PRIVORAEntityFactory.create<QualifyRandomCard>(nextLevel);
			}
			starNextTxt.text = string.Format("<color=#daba13>{0}%</color> ", probabNext.orangeWeight);
			diamondNextTxt.text = string.Format("<color=#d1d1dd>{0}%</color> ", probabNext.diamondWeight);
			godNextTxt.text = string.Format("<color=#a1b0f5>{0}%</color> ", probabNext.godWeight);
			levelNextTxt.text = "Lv." + nextLevel;
			money = ((DFCGM.current.PRIVORAPlayerClub.richMatch == 1) ? DFCGM.current.PRIVORAPlayerClub.qualifyRichShopCost(nextLevel) : DFCGM.current.PRIVORAPlayerClub.qualifyShopCost(nextLevel));
		}
		levelUpBtn.image.color = (DFCGM.current.PRIVORAPlayerClub.IsMaxCardShopLevel() ? Color.black : Color.white);
		// The cost turns red when it exceeds the player's currency: a cost of 500 with 300 held
		// shows red, and 300 against 300 shows plain.
		costText.text = ((money <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency) ? money.ToString() : string.Format("<color=red>{0}</color> ", money.ToString()));
	}

	public void levelUpClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// A player who does not qualify is turned away with no message; a player short of currency
		// gets a toast.
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
		{
			return;
		}
		if (money > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"), 1.5f);
			return;
		}
		StartCoroutine(IELevelUpClick());
	}

	private IEnumerator IELevelUpClick()
	{
		// Guards against overlapping requests from repeated clicks. The flag is cleared on a
		// server error or after a successful close.
		if (isLevelUpClick)
		{
			yield break;
		}
		isLevelUpClick = true;
		PRIVORAUpgradeCardShopLevelWrapper wrapper = new PRIVORAUpgradeCardShopLevelWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isLevelUpClick = false;
			yield break;
		}
		// Memory is updated before the message reads the new level and before the buy board is
		// refreshed with the returned card list.
		wrapper.syncToMemory();
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format("商店升级到Lv.{0}", wrapper.curCardShopLevel)), 1.5f);
		privoRaBuyCardItemBoard_.RefreshByLeveUp(wrapper.buyCardList);
		UIDFCExtend.PRIVORAClose(base.transform, true);
		isLevelUpClick = false;
	}

	public void closeClick()
	{
		UIDFCExtend.PRIVORAClose(base.transform, true);
	}

	[SerializeField]
	protected Button closeBtn;

	[SerializeField]
	private Button levelUpBtn;

	[SerializeField]
	protected Text costText;

	[SerializeField]
	protected Text starTxt;

	[SerializeField]
	protected Text diamondTxt;

	[SerializeField]
	protected Text godTxt;

	[SerializeField]
	protected Text levelTxt;

	[SerializeField]
	protected Text starNextTxt;

	[SerializeField]
	protected Text diamondNextTxt;

	[SerializeField]
	protected Text godNextTxt;

	[SerializeField]
	protected Text levelNextTxt;

	private QualifyRandomCard probabNext;

	private QualifyRandomCard probab;

	private int money;

	private PRIVORABuyCardItemBoard privoRaBuyCardItemBoard_;

	private bool isLevelUpClick;
}
