/*
 * Shows one club in the 1V1 boards. LoadData keeps the info, sets the name and rank, shows a star
 * for the player's own club, and rebuilds the border avatar at the given size. SetGrey dims the
 * name and the avatar from the last load. A click asks the server for the visiting-card flag of
 * mirrorClubId when positive, else of clubId. It opens the share board when the flag is 0 or the
 * club is the player's own, and otherwise shows a message.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PRIVORAOneOnOnePlayerItem : MonoBehaviour 
{
	[SerializeField]
	protected Transform clubBorderTrans_;

	[SerializeField]
	protected GameObject bg_;

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected GameObject star_;

	[SerializeField]
	protected Button btnItem_;

	[SerializeField]
	protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

	PRIVORAOneOnOnePlayerInfo privoRaOneOnOnePlayerInfo_;
	PRIVORABorderAvter privoRaBorderAvter_;
	void Start () {
		btnItem_.onClick.AddListener (iconClick);
	}
	/// <summary>
	/// bgsize defaults to 1; the waiting board passes 1.5.
	/// </summary>
	public void LoadData (PRIVORAOneOnOnePlayerInfo privoRaOneOnOnePlayerInfo, float bgsize = 1.0F) {
		privoRaOneOnOnePlayerInfo_ = privoRaOneOnOnePlayerInfo;
		name_.text = privoRaOneOnOnePlayerInfo.clubName;
		if (oneOnOneRankInfo_ != null) {
			oneOnOneRankInfo_.LoadRankData (privoRaOneOnOnePlayerInfo.clubId);
		}
		star_.SetActive (privoRaOneOnOnePlayerInfo.clubId == DFCGM.current.PRIVORAPlayerClub.id);
		// Old children are cleared first so repeated loads do not stack avatars.
		UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_.transform);
		privoRaBorderAvter_ = DFCGM.current.PRIVORAPlayerClub.loadBorder (privoRaOneOnOnePlayerInfo.clubId, privoRaOneOnOnePlayerInfo.borderId, privoRaOneOnOnePlayerInfo.badgeId, clubBorderTrans_,PRIVORAMatchType.None,true,bgsize);
		if (bg_ != null) {
			bg_.SetActive (true);
		}

		name_.transform.parent.gameObject.SetActive (true);
	}

	public void SetGrey (bool state = false) {
		// Grey is 152/255, about 0.596, on each channel.
		name_.color = state ? new Color(152.0F / 255.0F, 152.0F / 255.0F, 152.0F / 255.0F) : Color.white;
		// Before any LoadData no avatar exists, so only the name is recoloured.
		if (privoRaBorderAvter_ != null) {
			privoRaBorderAvter_.SetGrey (state);
		}
	}

	void iconClick () {
		CMM.current.playSoundEffect("Audio/hitButton");
		// Before LoadData a click only plays the sound.
		if (privoRaOneOnOnePlayerInfo_ != null) {
			StartCoroutine (showInfo());
		}
	}

	IEnumerator showInfo () {
		var each = new PRIVORAGetVisitingCardFalgWrapper ();
		if (privoRaOneOnOnePlayerInfo_.mirrorClubId > 0)
		{
			each.visitedClubId = privoRaOneOnOnePlayerInfo_.mirrorClubId;
		}
		else
		{
			each.visitedClubId = privoRaOneOnOnePlayerInfo_.clubId;
		}
		yield return StartCoroutine (each.sync());
		if (each.hasServerError) {
			yield break;
		}
		each.syncToMemory ();

		// The own-club test compares clubId even when mirrorClubId was queried.
		if (each.visitCardFlag == 0 || (DFCGM.current.PRIVORAPlayerClub.id == privoRaOneOnOnePlayerInfo_.clubId))
		{
			var privoRaShareBoard = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard> ("Prefabs/UI/Share/");
			if (privoRaOneOnOnePlayerInfo_.mirrorClubId > 0)
			{
				privoRaShareBoard.onLoad (privoRaOneOnOnePlayerInfo_.mirrorClubId,each.visitCardFlag,each.doubleFlag);
			}
			else
			{
				privoRaShareBoard.onLoad (privoRaOneOnOnePlayerInfo_.clubId,each.visitCardFlag,each.doubleFlag);
			}
		}
		else
		{
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("对方未开启名片"),1.5F);
		}
	}
}
