/*
 * Shows one row of a double-row cup group log: two member items, their combined score and the
 * pair's rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchGroupDoubleRowLogItem : MonoBehaviour {
    [SerializeField]
    protected PRIVORACupMatchGroupInfoItem item1;

    [SerializeField]
    protected PRIVORACupMatchGroupInfoItem item2;

    [SerializeField]
    protected Text totalScoreTxt;

    [SerializeField]
    protected Text rankTxt;

    /// <summary>
    /// Both groups must be non-null because their marks are read; e.g. marks 30 and 45 show a total
    /// of 75. The rank comes from the first group only.
    /// </summary>
    public void loadData(int number1, PRIVORACupMatchGroup cupMatchGroup1, int number2, PRIVORACupMatchGroup cupMatchGroup2,bool isOver) {
        item1.load(number1, cupMatchGroup1,isOver);
        item2.load(number2, cupMatchGroup2,isOver);
        totalScoreTxt.text = string.Format(DFCI.MatchCodelocalize("总分\n{0}"), cupMatchGroup1.mark + cupMatchGroup2.mark);
        rankTxt.text = string.Format("No.{0}", cupMatchGroup1.rank);
    }
}
