/*
 * Shows one activity entry that, when open, counts down to its end time and, when clicked, opens
 * the board for its match type if the club passes that type's level or progress gate. It then
 * records that board as the last shown one and closes the owning activity board. loadData must run
 * before a click, because it sets the type and the board reference that GotoClick uses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DoubleFallDownItem : CCMaskBehaviour{


	[SerializeField] protected Button gotoBtn_;
	[SerializeField] protected GameObject openObj_;
	[SerializeField] protected Image BgImg_;
	[SerializeField]protected Text timeTxt_;
	DoubleGotoType type_;
	[SerializeField] protected AllActivityBoard allActivityBoard_;
	void Start(){
		gotoBtn_.onClick.AddListener(GotoClick);
	}
	/// <summary>
	/// When isOpen is false, the button component is disabled so GotoClick cannot fire, and the
	/// timer stays hidden and is not started.
	/// </summary>
	public void loadData(bool isOpen,DoubleGotoType type,AllActivityBoard allActivityBoard,DateTime endDatetime){
		openObj_.SetActive (isOpen);
		type_ = type;
		gotoBtn_.image.color = isOpen?Color.white:Color.black;
		BgImg_.color = isOpen ? Color.white : new Color (0.39215687f, 0.39215687f, 0.39215687f);
		allActivityBoard_ = allActivityBoard;
		timeTxt_.gameObject.SetActive (isOpen);
		gotoBtn_.enabled = isOpen;
		if (isOpen) {
			// The remaining time is measured against the server clock and truncated to whole
			// seconds; for example, an end time 90.7 seconds after server time gives t = 90.
			int t = (int)(endDatetime - GM.current.playerClub.serverCurrentTime).TotalSeconds;
			CountDown (timeTxt_, "", t, null);
		}
	}

	/// <summary>
	/// A failed level gate returns early and leaves the activity board open. The elite branch and
	/// the default case still reach the close below, even when no board was opened.
	/// </summary>
	void GotoClick(){
		switch (type_) {
		case DoubleGotoType.CareerMatch:
			if (GM.current.playerClub.level < 3) {
				CMM.current.ui.showSingletonMessage (l.localize ("俱乐部等级达到3级后开放此功能"), 1.5f);
				return;
			}

			GM.current.resetLastShowBoard ();
			CMM.current.ui.show<CareerMatchBoard> ();
			GM.current.lastShowBoard = "CareerMatchBoard";
			break;
		case DoubleGotoType.EliteCarrerMatch:
			// Elite matches open only after the current open career big id goes above 1.
			if (GM.current.playerClub.getCurrentOpenCareerBigId () > 1) {
			
				CMM.current.ui.showScale<EliteCarrerMatchBoard> ();
				GM.current.lastShowBoard = "EliteCarrerMatchBoard";
			} else {
				CMM.current.ui.showSingletonMessage (l.localize ("精英赛尚未开启!"), 1.5f);
			}
			break;
		case DoubleGotoType.GoldenAwards:
			if (GM.current.playerClub.level < 8) {
				CMM.current.ui.showSingletonMessage (l.localize ("俱乐部等级达到8级后开放此功能"), 1.5f);
				return;
			}
			
			GM.current.resetLastShowBoard ();
			CMM.current.ui.show<GoldenAwardsBoard> ();
			GM.current.lastShowBoard = "GoldenAwardsBoard";
			break;
		case DoubleGotoType.Topspeed:
			// The level needed for Topspeed comes from const data entry 1 instead of a fixed
			// number.
			ConstData data = CCEntityFactory.create<ConstData> (1);
			if (GM.current.playerClub.level < data.topSpeedOpenLv) {
				CMM.current.ui.showSingletonMessage (l.localize (string.Format( "俱乐部等级达到{0}级后开放此功能",data.topSpeedOpenLv)), 1.5f);
				return;
			}
			GM.current.resetLastShowBoard ();
			CMM.current.ui.showScale<TopspeedMatchBoard> ();
			GM.current.lastShowBoard = "TopspeedMatchBoard";
			break;
		case DoubleGotoType.Arena:
			if (GM.current.playerClub.level < 6) {
				CMM.current.ui.showSingletonMessage (l.localize ("俱乐部等级达到6级后开放此功能"), 1.5f);
				return;
			}
			GM.current.resetLastShowBoard ();
			GM.current.lastShowBoard = "ArenaMatchBBoard";
			CMM.current.ui.showScale<ArenaMatchBBoard> ();
			break;
		default:
			break;
		}

		UIExtend.CCClose (allActivityBoard_.transform, true);
	}


}
