/*
 * Displays one row of a cup ranking from a RankData entry. loadData builds the full row: it swaps
 * in a freshly instantiated border prefab chosen from the club's border id, fills in the club
 * name, level, cup count and rank, and marks ranks 1 to 3 with crowns_[0] to crowns_[2] in place
 * of the number. load is a lighter variant that sets only the rank, the name and the crowns.
 * rankData_ keeps the last entry so that subclasses can read it later, for example in click
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>超杯排行子项</summary>
public class RankItem : CCMaskBehaviour
{
	[SerializeField]
	protected Transform clubBorderTrans_;
	[SerializeField]
	protected GameObject clubBorder_;
	[SerializeField]
	protected Image rankNumberImage_;
	[SerializeField]
	protected Text rankNumberText_;
	[SerializeField]
	protected Text clubLevelText_;
	[SerializeField]
	protected Text clubNameText_;
	[SerializeField]
	protected Text cupNumberText_;
	
	/// <summary>
	/// The last entry passed to loadData or load; subclasses read it after the row is shown.
	/// </summary>
	protected RankData rankData_;
	
	/// <summary>老杯赛的排行展示道具</summary>
	[SerializeField]
	protected Image[] crowns_;

/// <summary>load data</summary>
	public virtual void loadData ( RankData rankData)
	{
		rankData_ = rankData;
		// Every call replaces the previous border under clubBorderTrans_ with a new one.
		GameObject go;
		// Because of the parent check, a border that has been moved elsewhere is left alive; on
		// the first call clubBorder_ can be null, and then nothing is destroyed.
		if (clubBorder_ != null && clubBorder_.transform.parent == clubBorderTrans_)
			Destroy (clubBorder_);

		// The four branches differ only in which crown they show: rank 1 shows crowns_[0], rank 2
		// shows crowns_[1], rank 3 shows crowns_[2], and any other rank, including 0 or a negative
		// value, shows the number text with no crown.
		if (rankData.rank == 1) {
			// All crowns are cleared first, so a reused row does not keep the crown from its
			// previous rank.
			for(int i=0, Length=crowns_.Length; i<Length; i++)
				crowns_[i].gameObject.SetActive(false);
			// The prefab path is "Prefabs/Border/" plus the id that GetBorderId returns for this
			// row's borderId and clubId; the loaded prefab is cloned by Instantiate rather than
			// placed directly.
			go = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (rankData.borderId, rankData.clubId, -99));
			clubBorder_ = Instantiate (go) as GameObject;
			// Passing false keeps the prefab's local position and scale under the new parent
			// instead of preserving its world placement.
			clubBorder_.transform.SetParent (clubBorderTrans_.transform, false);
			// The BorderAvter on the new instance receives the badge first and then the world-rank
			// decoration for this club.
			clubBorder_.GetComponent <BorderAvter> ().load (rankData.badgeId, MatchType.None, false, true,true);
			clubBorder_.GetComponent <BorderAvter> ().loadWorldRank (rankData.clubId, -99);
			
			clubNameText_.text = rankData.clubName;
			clubLevelText_.text = "Lv." + rankData.clubLevel.ToString ();
			cupNumberText_.text = rankData.cupNumbers.ToString ();
			rankNumberText_.text = rankData.rank.ToString ();
			rankNumberText_.gameObject.SetActive (true);
			
			// For the top three, the number text ends up hidden and the crown stands in for it.
			rankNumberText_.gameObject.SetActive(false);
			crowns_[0].gameObject.SetActive(true);
		}
		else if (rankData.rank == 2) {
			for(int i=0, Length=crowns_.Length; i<Length; i++)
				crowns_[i].gameObject.SetActive(false);
			go = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (rankData.borderId, rankData.clubId, -99));
			clubBorder_ = Instantiate (go) as GameObject;
			clubBorder_.transform.SetParent (clubBorderTrans_.transform, false);
			clubBorder_.GetComponent <BorderAvter> ().load (rankData.badgeId, MatchType.None, false, true,true);
			clubBorder_.GetComponent <BorderAvter> ().loadWorldRank (rankData.clubId, -99);
			
			clubNameText_.text = rankData.clubName;
			clubLevelText_.text = "Lv." + rankData.clubLevel.ToString ();
			cupNumberText_.text = rankData.cupNumbers.ToString ();
			rankNumberText_.text = rankData.rank.ToString ();
			rankNumberText_.gameObject.SetActive (true);
			
			rankNumberText_.gameObject.SetActive(false);
			crowns_[1].gameObject.SetActive(true);
		}
		else if (rankData.rank == 3) {
			for(int i=0, Length=crowns_.Length; i<Length; i++)
				crowns_[i].gameObject.SetActive(false);
			go = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (rankData.borderId, rankData.clubId, -99));
			clubBorder_ = Instantiate (go) as GameObject;
			clubBorder_.transform.SetParent (clubBorderTrans_.transform, false);
			clubBorder_.GetComponent <BorderAvter> ().load (rankData.badgeId, MatchType.None, false, true,true);
			clubBorder_.GetComponent <BorderAvter> ().loadWorldRank (rankData.clubId, -99);
			
			clubNameText_.text = rankData.clubName;
			clubLevelText_.text = "Lv." + rankData.clubLevel.ToString ();
			cupNumberText_.text = rankData.cupNumbers.ToString ();
			rankNumberText_.text = rankData.rank.ToString ();
			rankNumberText_.gameObject.SetActive (true);
			
			rankNumberText_.gameObject.SetActive(false);
			crowns_[2].gameObject.SetActive(true);
		}
		else {
			for(int i=0, Length=crowns_.Length; i<Length; i++)
				crowns_[i].gameObject.SetActive(false);
			go = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Border/" + GM.current.playerClub.GetBorderId (rankData.borderId, rankData.clubId, -99));
			clubBorder_ = Instantiate (go) as GameObject;
			clubBorder_.transform.SetParent (clubBorderTrans_.transform, false);
			clubBorder_.GetComponent <BorderAvter> ().load (rankData.badgeId, MatchType.None, false, true,true);
			clubBorder_.GetComponent <BorderAvter> ().loadWorldRank (rankData.clubId, -99);
			
			clubNameText_.text = rankData.clubName;
			clubLevelText_.text = "Lv." + rankData.clubLevel.ToString ();
			cupNumberText_.text = rankData.cupNumbers.ToString ();
			rankNumberText_.text = rankData.rank.ToString ();
			rankNumberText_.gameObject.SetActive (true);
		}
	}
	
	/// <summary>load</summary>
	public virtual void load( RankData rankData, bool isAllServer = false, bool isTop = false )
	{
		// load data
		rankData_ = rankData;
		
		// logic
		for (int i=0, Length=crowns_.Length; i<Length; i++) {
			crowns_ [i].gameObject.SetActive (false);
		}
		rankNumberText_.text = rankData.rank.ToString ();
		clubNameText_.text = rankData.clubName;
		// The number text is shown for ranks outside 1 to 3 and hidden for the top three.
		if (rankData.rank == 1) {
			rankNumberText_.gameObject.SetActive (false);
			crowns_ [0].gameObject.SetActive (true);
		}
		else if (rankData.rank == 2) {
			rankNumberText_.gameObject.SetActive (false);
			crowns_ [1].gameObject.SetActive (true);
		}
		else if (rankData.rank == 3) {
			rankNumberText_.gameObject.SetActive (false);
			crowns_ [2].gameObject.SetActive (true);
		}
		else {
			rankNumberText_.gameObject.SetActive (true);
		}
	}
}
