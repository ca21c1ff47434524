/*
 * A tier button that shows S, SS or SSS by its index; clicking it makes the board load that tier.
 */
using UnityEngine;

public class TurntableCardDebrisBtn : TurntableBtn {

	string[] names = new string[]{"S","SS","SSS"};

	public override void loadData(int index,TurntableBoard Board,bool isSuo)
	{
		index_ = index;
		text.text = names[index];
		turntableBoard_ = Board;
	}

	protected override void OnClick()
	{
		turntableBoard_.loadItemInfo(index_);
		turntableBoard_.refresh(index_);
	}
}
