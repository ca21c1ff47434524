/*
 * Fills one row of the level ranking with the rank, club name and level. It also sets a background
 * that marks the player's own row, the club border and badge, and the rewards for that rank looked
 * up from the cached levelRankRewardData.
 */
using UnityEngine;

public class PRIVORALevelRankItem : MonoBehaviour
{
	[SerializeField]
	protected UnityEngine.UI.Text rank_;
	
	[SerializeField]
	protected UnityEngine.UI.Text name_;

	[SerializeField]
	protected Transform badgeRect_;

	[SerializeField]
	protected GameObject badge_;

	[SerializeField]
	protected Transform reward_;

	[SerializeField]
	protected UnityEngine.UI.Text lv_;

	[SerializeField]
	protected GameObject meBg_;

	[SerializeField]
	protected GameObject otherBg_;

	[SerializeField]
	protected UnityEngine.UI.Button button_;

	protected PRIVORARankData rankData_;
	
	void Awake()
	{
	}

	public void loadData(PRIVORARankData rankData, bool isMe = false)
	{
		meBg_.SetActive(isMe);
		otherBg_.SetActive(!isMe);


		rank_.text = rankData.rank.ToString();
		
		name_.text = rankData.clubName;
		lv_.text = rankData.clubLevel.ToString();
		rankData_ = rankData;

		button_.onClick.AddListener(showLineupClick);

		DFCGM.current.PRIVORAPlayerClub.loadBorder(rankData.clubId, rankData.borderId, rankData.badgeId, 
			                       badgeRect_, PRIVORAMatchType.None, true, 1f, 1f);

		// Existing reward icons are removed before new ones are added, so reloading a row does not
		// pile them up. When the lookup returns null, the row is left with no rewards.
		reward_.PRIVORARemoveAllChildren();
		PRIVORAItemGroupItem[] itemGroupItems = DFCGM.current.PRIVORAPlayerClub.GetItemGroupItemByRank(rankData.rank, DFCGM.current.PRIVORAPlayerClub.levelRankRewardData);
		if (itemGroupItems != null)
		{
			for (int i = 0, l = itemGroupItems.Length; i < l; i++)
			{
				CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", reward_).loadData(itemGroupItems[i], true, false);
			}
		}

	}

	void showLineupClick()
	{
	}
}
