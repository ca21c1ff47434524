/*
 * The confirm button opens ShopLeagueBoard, then closes the linked SkillLevelUpTip if one is set,
 * and finally closes this board.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergySkillBookBoard : CCMaskBehaviour {

	[SerializeField]
	private Button sureBtn_;
	public SkillLevelUpTip board_;
	void Start() {
		sureBtn_.onClick.AddListener(sureClick);
	}

	void sureClick() {
		CMM.current.ui.show<ShopLeagueBoard>();
		if (board_ != null)
		{
			UIExtend.CCClose(board_.transform, true);
		}
		UIExtend.CCClose(transform, true);
	}
}
