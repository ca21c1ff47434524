/*
 * Fills one row of a guild ranking list from a RankData. It shows the rank, the guild name and the
 * strength (the highest field), a badge sprite found through the row's border id, and the reward
 * icons for that rank. The two background objects swap so that a row loaded with isMe looks
 * different from the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRankItem : MonoBehaviour
{
	[SerializeField]
	protected Text rank_;

	[SerializeField]
	protected Text guildName_;

	[SerializeField]
	protected Image guildBadge_;

	[SerializeField]
	protected Text guildStrength_;

	[SerializeField]
	protected Transform reward_;

	[SerializeField]
	protected GameObject meBg_;

	[SerializeField]
	protected GameObject otherBg_;

		private void Awake()
		{
		}

		public void loadData(RankData rankData, bool isMe = false)
		{
			this.meBg_.SetActive(isMe);
			this.otherBg_.SetActive(!isMe);
			this.rank_.text = rankData.rank.ToString();
			this.guildName_.text = rankData.clubName;
			this.guildStrength_.text = rankData.highest.ToString();
			SocietyIcons societyIcons = CCEntityFactory.create<SocietyIcons>(rankData.borderId);
			this.guildBadge_.sprite = CMM.current.ui.createSprite<SocietyIcons>(societyIcons.societyResId);
			// Old reward icons are removed first so a reused row never keeps the previous rank's
			// rewards; a null reward list leaves the slot empty.
			UIExtend.CCRemoveAllChildren(this.reward_);
			ItemGroupItem[] itemGroupItemByRank = GM.current.playerClub.GetItemGroupItemByRank(rankData.rank, GM.current.playerClub.guildRankRewardData);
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
}
