/*
 * Fills the rule board with the memo text for the given rule type. It then clears the container
 * and adds one reward row for each SocietyMatchReward whose type equals guildMatchesRankType,
 * which is 2 unless changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using IFix.Core;

public class GuildMatchRuleBoard : MonoBehaviour {

    public int guildMatchesRankType = 2;

    [SerializeField]
    protected RectTransform contert_;

    [SerializeField]
    protected Text contentText_;

    public void load(RuleType type){
        RuleMemo memo = CCEntityFactory.create<RuleMemo>((int)type);
        contentText_.text = memo.memo;
        // Clearing first means a repeated load call does not stack the reward rows.
        contert_.CCRemoveAllChildren();
        var societyMatchRewards = CCEntityFactory.createBySource<SocietyMatchReward>().Where(a => a.type == guildMatchesRankType).ToArray();
        for (int i = 0; i < societyMatchRewards.Length; i++)
        {
            CMM.current.ui.show<GuildMatchRuleRewardItem>(contert_).onload(societyMatchRewards[i]);
        }
    }
}
