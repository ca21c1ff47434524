/*
 * Fills one side's guild card on a league match screen, either for the player's own guild or for
 * the opponent, and opens a detail board when its button is pressed. Show must run before any
 * click, because SocietyClick reads the isMe_, parent_, wrapper_ and society_ values that Show
 * stores. The own-guild card combines the Society object with per-match values from the wrapper,
 * while the opponent card takes everything from wrapper.oppositeSociety. Points go to one of two
 * labels, chosen by whether the match has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildLeaguePlayerInfo : MonoBehaviour
{
	[SerializeField]
	protected Image GuildLogo_;
	[SerializeField]
	protected Text GuildName_;
	[SerializeField]
	protected Text Server_;
	[SerializeField]
	protected Text GuildRank_;
	[SerializeField]
	protected Text SocietyLeaguePoints_;
	[SerializeField]
	protected Text TotalSocietyLeaguePoints_;
	[SerializeField]
	protected Text BattleResult_;
	[SerializeField]
	protected Button BtnSociety_;

	/// <summary>
	/// isMe_ decides which data source the click handler uses, and society_ is only set for the
	/// own-guild card.
	/// </summary>
	private bool isMe_;
	private Society society_;
	private GetSocietyMatchReadyInfoWrapper wrapper_;
	private GuildLeagueBattle parent_;
	void Start ()
	{
		BtnSociety_.onClick.AddListener (new UnityEngine.Events.UnityAction (SocietyClick));
	}

	void SocietyClick(){
		parent_.showLastTeam = true;
		CMM.current.playSoundEffect ("Audio/hitButton");
		var creteDivisionInfoBoard = CMM.current.ui.show<MatchGuildInfoBoard> ();
		MatchSociety matchSociety = null;
		// For the own guild, a MatchSociety is assembled from the Society and the wrapper's match
		// fields, so the board receives the same type it gets for the opponent.
		if (isMe_) {
			matchSociety = new MatchSociety ();
			matchSociety.id = society_.id;
			matchSociety.name = society_.name;
			// If no club holds the Leader privilege, leaderName stays unset.
			var leaderClub = society_.clubs.FirstOrDefault (a => a.societyPrivilegeId == SocietyPrivilege.Leader);
			if (leaderClub != null)
				matchSociety.leaderName = leaderClub.name;
			
			matchSociety.server = wrapper_.myServer;
			matchSociety.societyRank = society_.societyRank;
			matchSociety.societyLeaguePoints = wrapper_.mySocietyLeaguePoints;
			matchSociety.result = wrapper_.myResult;
			matchSociety.supportClubId = society_.supportClubId;
			matchSociety.teamId = wrapper_.teamId;
		} else {
			// The opponent entry is passed on as the same object the wrapper holds.
			matchSociety = wrapper_.oppositeSociety;
		}

		creteDivisionInfoBoard.LoadData (isMe_,matchSociety);
	}

	public void Show(bool isMe,Society mySociety, GetSocietyMatchReadyInfoWrapper wrapper,bool isEnd,GuildLeagueBattle parent)
	{
		isMe_ = isMe;
		parent_ = parent;
		if (isMe) {
			// If either argument is null, no field or label is set, and labels keep whatever they
			// showed before.
			if (mySociety != null && wrapper != null) {
				wrapper_ = wrapper;
				this.society_ = mySociety;
				// A supportClubId of 0 skips the icon lookup, so the logo keeps its current
				// sprite.
				if (mySociety.supportClubId != 0) {
					var societyIcons = CCEntityFactory.create<SocietyIcons> (mySociety.supportClubId);
					GuildLogo_.sprite = CMM.current.ui.createSprite<SocietyIcons> (societyIcons.societyResId);
				}


				// The team number from getCapitalizationNum follows the guild name, ending in 队.
				GuildName_.text = string.Format ("{0} {1}队", mySociety.name, GM.current.playerClub.getCapitalizationNum (wrapper.teamId));
				Server_.text = wrapper_.myServer;
				GuildRank_.text = string.Format ("公会联赛排行：{0}", wrapper_.mySocietyRank);
				// Exactly one of the two points labels is visible; the total label is toggled
				// through its parent object.
				SocietyLeaguePoints_.gameObject.SetActive (!isEnd);
				TotalSocietyLeaguePoints_.transform.parent.gameObject.SetActive (isEnd);
				if (isEnd)
					TotalSocietyLeaguePoints_.text = wrapper.mySocietyLeaguePoints.ToString ();
				else
					SocietyLeaguePoints_.text = wrapper.mySocietyLeaguePoints.ToString ();

				// The result array is read as wins at index 0, draws at index 1 and losses at
				// index 2. For example, {3,1,2} shows 3 wins, 2 losses and 1 draw. An array of
				// length two or less leaves the label unchanged.
				if (wrapper.myResult.Length > 2) {
					BattleResult_.text = string.Format ("战绩：{0}胜{1}负{2}平", wrapper.myResult [0], wrapper.myResult [2], wrapper.myResult [1]);
				}
			}
		} else {
			// The opponent card needs both the wrapper and its oppositeSociety.
			if (wrapper != null && wrapper.oppositeSociety != null) {
				wrapper_ = wrapper;
				if (wrapper_.oppositeSociety.supportClubId != 0) {
					var societyIcons = CCEntityFactory.create<SocietyIcons> (wrapper_.oppositeSociety.supportClubId);
					GuildLogo_.sprite = CMM.current.ui.createSprite<SocietyIcons> (societyIcons.societyResId);
				}


				GuildName_.text = string.Format ("{0} {1}队", wrapper_.oppositeSociety.name,GM.current.playerClub.getCapitalizationNum (wrapper_.oppositeSociety.teamId));
				Server_.text = wrapper_.oppositeSociety.server;
				GuildRank_.text = string.Format ("公会联赛排行：{0}", wrapper_.oppositeSociety.societyRank);
				SocietyLeaguePoints_.gameObject.SetActive (!isEnd);
				TotalSocietyLeaguePoints_.transform.parent.gameObject.SetActive (isEnd);
				if (isEnd)
					TotalSocietyLeaguePoints_.text = wrapper_.oppositeSociety.societyLeaguePoints.ToString ();
				else
					SocietyLeaguePoints_.text = wrapper_.oppositeSociety.societyLeaguePoints.ToString ();
				if (wrapper_.oppositeSociety.result.Length > 2) {
					BattleResult_.text = string.Format ("战绩：{0}胜{1}负{2}平", wrapper_.oppositeSociety.result [0], wrapper_.oppositeSociety.result [2], wrapper_.oppositeSociety.result [1]);
				}
			}
		}
	}
}
