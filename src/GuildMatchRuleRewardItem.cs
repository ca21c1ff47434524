/*
 * Shows one reward bracket. It clears the container, adds an award item for each group item, and
 * labels the rank range. For brackets starting at ranks 1 to 3, a rank icon is shown and the text
 * label is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class GuildMatchRuleRewardItem : MonoBehaviour {

    [SerializeField]
    private Image[] img_;

    [SerializeField]
    private Text text_;

	[SerializeField]
	protected RectTransform contert_;

    public void onload(SocietyMatchReward guildMatchesReward)
    {
        contert_.CCRemoveAllChildren();
        if (guildMatchesReward.rankMin < 4)
        {
            // rankMin 1, 2 and 3 map to img_[0], img_[1] and img_[2].
            img_[guildMatchesReward.rankMin-1].gameObject.SetActive(true);
            text_.gameObject.SetActive(false);
        }
        // The label is rewritten the same way on every pass. If there are no group items, it keeps
        // its previous text.
        for (int i = 0; i < guildMatchesReward.itemGroup.groupItems.Length; i++)
	    {
		    CMM.current.ui.show<GuildMatchAwardItem>(contert_).loadData(guildMatchesReward.itemGroup.groupItems[i]);

            // A rankMax of 100000 or more is treated as open-ended, e.g. rankMin 51 reads as the
            // 51st place and beyond.
            if (guildMatchesReward.rankMax >= 100000)
            {
                text_.text = string.Format(l.localize("第{0}名以后"), guildMatchesReward.rankMin);
            }
            else if (guildMatchesReward.rankMin == guildMatchesReward.rankMax)
            {
                text_.text = string.Format(l.localize("第{0}名"), guildMatchesReward.rankMin);
            }
            else
            {
                text_.text = string.Format(l.localize("第{0}-{1}名") , guildMatchesReward.rankMin, guildMatchesReward.rankMax);
            }
	    }
    }
}
