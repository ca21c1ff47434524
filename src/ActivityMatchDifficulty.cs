/*
 * Fills a content area with one difficulty entry per small-match record. loadData stores the
 * big-match data and calls setChallengeNumber, then clears old children and creates items whose
 * type is named by the enum value, giving each item the same board, item and class settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityMatchDifficulty : CCMaskBehaviour {

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text count_;

    protected ActivityMatchBigData activityMatchBigData_;
    public void loadData(ActivityMatchBigData activityMatchBigData, SmallMatchBoardType smallMatchBoardType, SmallMatchBoardItemType smallMatchBoardItemType, MatchDifficultyItemType matchDifficultyItemType, SmallMatchData[] smallMatchDatas, ClassType classType)
    {
        activityMatchBigData_ = activityMatchBigData;
        setChallengeNumber();
        contentTrans_.CCRemoveAllChildren();
        // The enum name must resolve to a type whose shown component is an
        // ActivityMatchDifficultyItem; otherwise the as cast yields null and the loadData call
        // throws.
        for(int i = 0, length = smallMatchDatas.Length; i < length; ++i)
        {
            SmallMatchData smallMatchData = smallMatchDatas[i];
            (CMM.current.ui.show(System.Type.GetType(matchDifficultyItemType.ToString()), contentTrans_) as ActivityMatchDifficultyItem).loadData(activityMatchBigData, smallMatchData, smallMatchBoardType, smallMatchBoardItemType, classType);
        }
    }

    /// <summary>
    /// Empty hook, called after activityMatchBigData_ is assigned and before the items are rebuilt.
    /// </summary>
    protected virtual void setChallengeNumber() { }
}
