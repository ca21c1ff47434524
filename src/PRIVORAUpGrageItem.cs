/*
 * A bag row in the upgrade panel that toggles its item in or out of the board's selection on each
 * click; loadData calls itemClick once, so every new row starts selected.
 */
using UnityEngine;
using UnityEngine.UI;

//升阶道具
public class PRIVORAUpGrageItem : PRIVORADebrisBagItem
{
	private bool isSelet;
	private PRIVORAUpGrageBoard privoRaUpGrageBoard;
	private PRIVORAItem privoRaItem;

	private void Awake()
	{
		ItemButton_.onClick.AddListener(itemClick);
	}

	public void loadData(PRIVORAUpGrageBoard board,PRIVORAItem item)
	{
		loadData(item);
		privoRaUpGrageBoard=board;
		privoRaItem=item;
		itemClick();
	}
	/*按钮点击*/
	private void itemClick()
	{
		if(isSelet)
		{
			privoRaUpGrageBoard.removeItem(privoRaItem);
			isSelet=false;
		}
		else
		{
			privoRaUpGrageBoard.addItem(privoRaItem);
			isSelet=true;
		}
		showSelect(isSelet);
	}
}
