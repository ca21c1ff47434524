/*
 * Fills one head-to-head result row. Each side's player item is loaded only when that side's info
 * is present with a positive clubId. That side is greyed unless its id equals winClubId, and its
 * win marker is shown only on a match. Both score images are then set to sprites built from scoreA
 * and scoreB.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PRIVORAOneOnOnePKListItem : MonoBehaviour
{
	[SerializeField]
	protected PRIVORAOneOnOnePlayerItem privoRaOneOnOnePlayerItemA_;

	[SerializeField]
	protected PRIVORAOneOnOnePlayerItem privoRaOneOnOnePlayerItemB_;

	[SerializeField]
	protected GameObject winA_;

	[SerializeField]
	protected GameObject winB_;

	[SerializeField]
	protected Image scoreA_;

	[SerializeField]
	protected Image scoreB_;

	/// <summary>
	/// A null info changes nothing. A skipped side keeps its earlier item, grey state and marker,
	/// while scores still update. Example: winClubId 7, A.id 7, B.id 9 gives A plain with winA
	/// shown, and B grey with winB hidden.
	/// </summary>
	public void LoadData (PRIVORAOneOnOnePKInfo privoRaOneOnOnePKInfo) {

		if (privoRaOneOnOnePKInfo != null) {
			if (privoRaOneOnOnePKInfo.playerInfoA != null && privoRaOneOnOnePKInfo.playerInfoA.clubId > 0) {
				privoRaOneOnOnePlayerItemA_.LoadData (privoRaOneOnOnePKInfo.playerInfoA);
				bool isWinA = privoRaOneOnOnePKInfo.winClubId == privoRaOneOnOnePKInfo.playerInfoA.id;
				privoRaOneOnOnePlayerItemA_.SetGrey (!isWinA);
				winA_.SetActive (isWinA);
			}
			if (privoRaOneOnOnePKInfo.playerInfoB != null && privoRaOneOnOnePKInfo.playerInfoB.clubId > 0) {
				privoRaOneOnOnePlayerItemB_.LoadData (privoRaOneOnOnePKInfo.playerInfoB);
				bool isWinB = privoRaOneOnOnePKInfo.winClubId == privoRaOneOnOnePKInfo.playerInfoB.id;
				privoRaOneOnOnePlayerItemB_.SetGrey (!isWinB);
				winB_.SetActive (isWinB);
			}

			scoreA_.sprite = CMM.current.ui.createSprite<PRIVORANewGameResultScore> (privoRaOneOnOnePKInfo.scoreA);
			scoreB_.sprite = CMM.current.ui.createSprite<PRIVORANewGameResultScore> (privoRaOneOnOnePKInfo.scoreB);
		}
	}
}
