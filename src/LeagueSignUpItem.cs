/*
 * Fills one reward row: a medal image for ranks 1 to 3, otherwise a rank-range label, plus one
 * award item per entry in the reward's item group.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueSignUpItem : MonoBehaviour 
{

    [SerializeField]
    private Image[] img_;
    [SerializeField]
    private Text text_;

    [SerializeField]
    protected RectTransform contert_;

    public void onload(LeagueMatchesReward LeagueMatchesReward)
    {
        contert_.CCRemoveAllChildren();

        if (LeagueMatchesReward.rankMin < 4)
        {
            // rankMin 1 picks img_[0], so rankMin must be at least 1 here.
            img_[LeagueMatchesReward.rankMin - 1].gameObject.SetActive(true);
            text_.gameObject.SetActive(false);
        }
            

        for (int i = 0; i < LeagueMatchesReward.itemGroup.groupItems.Length; i++)
        {
            CMM.current.ui.show<LeagueSignUpAwardItem>(contert_).loadData(LeagueMatchesReward.itemGroup.groupItems[i]);

            // Sets the same text on every pass; with no group items the label keeps its old text.
            text_.text = (string.Format(l.localize("第{0}-{1}名"), LeagueMatchesReward.rankMin, LeagueMatchesReward.rankMax));
        }
       
    }
}
