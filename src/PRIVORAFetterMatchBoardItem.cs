using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public partial class PRIVORAFetterMatchBoardItem :MonoBehaviour {

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected Text number_;

	[SerializeField]
	protected Image[] points_;

	[SerializeField]
	protected Image icon_;

	[SerializeField]
	protected Button btnFetter_;

	private PRIVORACardFetter privoRaCardFetter_;
	private ServerCardFetter serverCardFetter_;
	private Transform parent_;
	private Vector2 offset_;
	private bool single;
	private bool pre;
	private bool showPre_;
	private int cardNum;

	void Start () {
        // When a hotfix patch is registered for this method, the patch runs instead and the body
        // below is skipped; the same guard heads every method here.
        if (IFix.WrappersManagerImpl.IsPatched(9322)) { IFix.WrappersManagerImpl.GetPatch(9322).__Gen_Wrap_2(this); return; }
               
		btnFetter_.onClick.AddListener (OnItemClick);
	}

	/// <summary>
	/// 潜在羁绊
	/// </summary>
	/// <param name="serverCardFetter">Server card fetter.</param>
	public void LoadData(ServerCardFetter serverCardFetter) {
        if (IFix.WrappersManagerImpl.IsPatched(9338)) { IFix.WrappersManagerImpl.GetPatch(9338).__Gen_Wrap_7(this, serverCardFetter); return; }
                
		if (serverCardFetter == null)
			return;

		serverCardFetter_ = serverCardFetter;
		// serverCardFetter_ is kept even when no fetter entity resolves, so a later click may see
		// a fresh server record beside an older privoRaCardFetter_.
		PRIVORACardFetter privoRaCardFetter = PRIVORAEntityFactory.create<PRIVORACardFetter> (serverCardFetter.id);
		if (privoRaCardFetter == null)
			return;

		privoRaCardFetter_ = privoRaCardFetter;
		name_.text = privoRaCardFetter.name;
		int cardfetterNum = serverCardFetter.fetterLength;
		number_.text = cardfetterNum.ToString();
		// litNum is how many dots are lit, and totalNum is how many dots are shown at all; dots past
		// totalNum are hidden whatever their colour.
		int litNum = privoRaCardFetter.getCardfetterNumber(cardfetterNum);
		int totalNum = privoRaCardFetter.getCardfetterTotalNumber();
		for (int i = 0,max = points_.Length; i < max; i++) {
			// Dot i is lit when i < litNum, so litNum = 2 lights dots 0 and 1 and leaves the rest black.
			points_[i].color = i <= litNum - 1 ? Color.white : Color.black;
			points_[i].gameObject.SetActive(i < totalNum);
		}

		icon_.sprite = CMM.current.ui.createSprite<PRIVORACardFetter>(privoRaCardFetter.id);
		icon_.rectTransform.sizeDelta = privoRaCardFetter.type == 2 ? new Vector2(44,44) : new Vector2(40,40);
		// The icon is greyed out while no level of the bond is active.
		icon_.color = litNum > 0 ? Color.white : Color.black;

	}

	/// <summary>
	/// 弹出羁绊详细
	/// </summary>
	protected void OnItemClick() {
        if (IFix.WrappersManagerImpl.IsPatched(9323)) { IFix.WrappersManagerImpl.GetPatch(9323).__Gen_Wrap_2(this); return; }
                

		CMM.current.playSoundEffect ("Audio/hitButton");

		//解锁判断
		if(!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
			return;
		}

		// single mode shows a small tip under parent_; otherwise the full detail board opens.
		if (single) {
			if(parent_ != null){
				// An existing tip under parent_ is reused, so repeated clicks never stack tips.
				var tip = parent_.GetComponentInChildren<PRIVORASmallTipBoard>();
				if (tip == null) {
					tip = CMM.current.ui.show<PRIVORASmallTipBoard>("Prefabs/UI/Lineup/", parent_);
				}

				string msg = string.Empty;
				if (pre) {
					// With showPre_ the tip shows the next level (cardNum + 1) instead of the
					// current one.
					int activeNum = showPre_ ? cardNum + 1 : cardNum;
					msg = privoRaCardFetter_.name + "（"+ activeNum +"/"+ privoRaCardFetter_.getCardfetterMaxNumber()+"）\n" + privoRaCardFetter_.cardfetterMemo (activeNum);
				} else {
					msg = privoRaCardFetter_.name + "\n" + privoRaCardFetter_.cardfetterMemo (0);
				}

				// Clicking again while the same text is showing closes the tip, so the button acts
				// as a toggle.
				if(tip.tipText_.text.Equals(msg)) {
					UIDFCExtend.PRIVORAClose(tip.transform, true);
					return;
				}

				tip.ShowTip (msg, parent_, offset_);

			}
		} else {
			CMM.current.ui.show<PRIVORALineUpFetterDetailBoard>("Prefabs/UI/Lineup/").LoadData(privoRaCardFetter_, serverCardFetter_);
		}

	}
}
