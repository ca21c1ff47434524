/*
 * Fills one row of a club level ranking and, when its button is pressed, fetches that club's
 * lineup from the server and opens it in a ShareBoard. loadData writes the texts, sets up the
 * border badge, points the badge at the club and rebuilds the reward icons. It also stores the
 * RankData, which the click coroutine reads later for the club id and display fields.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LevelRankItem : MonoBehaviour
{
	[SerializeField]
	protected Text rank_;

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected Transform badgeRect_;

	[SerializeField]
	protected GameObject badge_;

	[SerializeField]
	protected Transform reward_;

	[SerializeField]
	protected Text lv_;

	[SerializeField]
	protected GameObject meBg_;

	[SerializeField]
	protected GameObject otherBg_;

	[SerializeField]
	protected Button button_;

	protected RankData rankData_;

		private void Awake()
		{
		}

		public void loadData(RankData rankData, bool isMe = false)
		{
			this.meBg_.SetActive(isMe);
			this.otherBg_.SetActive(!isMe);
			this.rank_.text = rankData.rank.ToString();
			this.name_.text = rankData.clubName;
			this.lv_.text = rankData.clubLevel.ToString();
			// Kept for lineupClickValue, which runs after a click, long after loadData has
			// returned.
			this.rankData_ = rankData;
			this.button_.onClick.AddListener(new UnityAction(this.showLineupClick));
			// The badge prefab is instantiated only the first time; later loads on the same row
			// reuse that instance and only reload its contents, so the border prefab stays the one
			// picked by the first load's border id.
			if (this.badge_ == null)
			{
				GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(rankData.borderId, rankData.clubId, -99));
				this.badge_ = Instantiate<GameObject>(original);
				this.badge_.transform.SetParent(this.badgeRect_, false);
			}
			BorderAvter borderAvter = this.badge_.GetComponent<BorderAvter>();
			borderAvter.load(rankData.badgeId, MatchType.None, false, false, true);
			borderAvter.loadWorldRank(rankData.clubId, -99);
			UIExtend.CCRemoveAllChildren(this.reward_);
			ItemGroupItem[] itemGroupItemByRank = GM.current.playerClub.GetItemGroupItemByRank(rankData.rank, GM.current.playerClub.levelRankRewardData);
			if (itemGroupItemByRank != null)
			{
				int itemCount = itemGroupItemByRank.Length;
				for (int i = 0; i < itemCount; i++)
				{
					ItemGroupItem itemGroupItem = itemGroupItemByRank[i];
					CMM.current.ui.show<RewardItem>(this.reward_).loadData(itemGroupItem, true);
				}
			}
		}

		private void showLineupClick()
		{
			base.StartCoroutine(this.lineupClickValue());
		}

		private System.Collections.IEnumerator lineupClickValue()
		{
			// The request is keyed by the stored club id; on a server error the coroutine simply
			// ends and nothing is shown.
			GetSocietyClubInfoByIdWrapper getSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper();
			getSocietyClubInfoByIdWrapper.societyClubId = rankData_.clubId;
			yield return StartCoroutine(getSocietyClubInfoByIdWrapper.sync());
			if (getSocietyClubInfoByIdWrapper.hasServerError)
			{
				yield break;
			}
			getSocietyClubInfoByIdWrapper.syncToMemory();
			// The ArenaClub mixes identity fields copied from the rank row with lineup and card
			// data from the server response, and takes its area id from the current user rather
			// than from the ranked club.
			ArenaClub arenaClub = new ArenaClub();
			arenaClub.id = rankData_.clubId;
			arenaClub.borderId = rankData_.borderId;
			arenaClub.clubName = rankData_.clubName;
			arenaClub.badgeId = rankData_.badgeId;
			arenaClub.commonAttribute = getSocietyClubInfoByIdWrapper.commonAttribute;
			arenaClub.tmpTotalCardList = getSocietyClubInfoByIdWrapper.tmpTotalCardList;
			arenaClub.lineup = getSocietyClubInfoByIdWrapper.lineup;
			arenaClub.lineupGuest = getSocietyClubInfoByIdWrapper.lineupGuest;
			arenaClub.lineupGuestCards = getSocietyClubInfoByIdWrapper.lineupGuestCards;
			arenaClub.lineupCards = getSocietyClubInfoByIdWrapper.lineupCards;
			arenaClub.clubAreaId = CMM.current.user.areaId;
			CMM.current.ui.show<ShareBoard>().loadData(arenaClub, getSocietyClubInfoByIdWrapper.lineupCards);
			yield break;
		}
}
