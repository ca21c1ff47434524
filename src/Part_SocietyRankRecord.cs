/*
 * Lists a guild's ranking log entries newest first in conter_, adding one RankSocietyRecordItem
 * per frame, or shows titleTxt when there are none. index is passed unchanged to every item.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class Part_SocietyRankRecord : MonoBehaviour {
    [SerializeField]
    private RectTransform conter_;
    [SerializeField]
    private Text titleTxt;


    /// <summary>
    /// 动态加载战斗详情
    /// </summary>
    /// <param name="logs"></param>
    /// <param name="index"></param>
    public void LoadData(SocietyRankLog[] logs, int index)
    {
       
        StartCoroutine(RuleInfo(logs, index));
    }

    IEnumerator RuleInfo(SocietyRankLog[] logs, int index)
    {
      
        // With null or empty logs only the empty-state text is shown.
        if (logs == null || logs.Length < 1)
        {
            titleTxt.gameObject.SetActive(true);
            yield break;
        }
        // Sorting goes into a new array, so logs keeps its order; OrderByDescending is stable, so
        // entries with equal times keep their input order.
        var info = logs.OrderByDescending(person => person.time).ToArray();
        for (int i = 0, n = info.Length; i < n; i++)
        {
           
            CMM.current.ui.show<RankSocietyRecordItem>(conter_)
            .load(info[i], index);
            yield return new WaitForEndOfFrame();
        }      
    }
}
