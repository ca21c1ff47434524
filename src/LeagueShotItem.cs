/*
 * Fills one scorer ranking row. The name and avatar come from the Card whose id is the log's
 * playerId, and the rank, club and goal count come from the log itself. The star is shown only
 * when the row's club is the player's own club.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueShotItem : MonoBehaviour {

	[SerializeField]
	Text rank_;
	[SerializeField]
	Text name_;
	[SerializeField]
	Text club_;
	[SerializeField]
	Text ball_;

	[SerializeField]
	protected Image star_;
	[SerializeField]
	protected Image avatarImage_;


	public void load(LeagueShotLog leagueShotLog){
		rank_.text = leagueShotLog.rank + "";
		var card = CCEntityFactory.create<Card>(leagueShotLog.playerId);
		name_.text = card.name;
		club_.text = leagueShotLog.club;
		avatarImage_.sprite = CMM.current.ui.createSprite(ClassType.Card,card.resId);
		ball_.text = leagueShotLog.ball + "";
		if(leagueShotLog.clubId==GM.current.playerClub.id){
			star_.gameObject.SetActive (true);
		}else{
			star_.gameObject.SetActive (false);
		}


	}
}
