/*
 * Fills one ranking row from a RedPackActivityRecord. It loads a border prefab chosen through
 * GetBorderId, places a new copy under clubBorderTrans_ and loads the badge and world rank into
 * it. It then sets the rank, club name and amount texts and rebuilds the reward item displays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class RedPacketActiveRankItem : MonoBehaviour {

	[SerializeField]
	protected Transform clubBorderTrans_;
	[SerializeField]
	protected GameObject clubBorder_;
	[SerializeField]
	protected Text rankText_;
	[SerializeField]
	protected Text clubText_;
	[SerializeField]
	protected Text numText_;
	[SerializeField]
	protected Text diamondText_;
	[SerializeField]
	RectTransform reward;

	void Start() {

	}

	public void load(RedPackActivityRecord data) {
		// The asset path ends with whatever GetBorderId returns for this record's borderId and
		// clubId.
		GameObject borderPrefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(data.borderId, data.clubId, -99));
		clubBorder_ = GameObject.Instantiate(borderPrefab);
		clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
		BorderAvter b = clubBorder_.GetComponent<BorderAvter>();
		// Expects the border prefab to carry a BorderAvter component, which receives the badge and
		// the world rank for the club.
		b.load(data.badgeId, MatchType.None, false, true, true);
		b.loadWorldRank(data.clubId, -99);

		rankText_.text = data.rank.ToString();
		clubText_.text = data.clubName.ToString();

		diamondText_.text = data.amount.ToString();

		//奖励
		UIExtend.CCRemoveAllChildren(reward);
		// The reward area was cleared just above, so a null reward leaves it empty. Otherwise each
		// group item gets one display item, whose type is looked up by name.
		if (data.reward != null) {
			for (int i = 0, max = data.reward.groupItems.Length; i < max; i++) {
                (CMM.current.ui.show(Type.GetType("CupMatchBoardItem"), reward) as DisplayItem)   // 杯赛结束着重奖励物品
					.loadData(data.reward.groupItems[i]);
			}
		}
	}
}
