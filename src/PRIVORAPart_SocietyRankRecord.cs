/*
 * Fills a container with one record row per society rank log, newest time first, adding one row
 * per frame; a null or empty log array shows the title text instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class PRIVORAPart_SocietyRankRecord : MonoBehaviour
{
    [SerializeField]
    private RectTransform conter_;
    [SerializeField]
    private Text titleTxt;


    public void LoadData(PRIVORASocietyRankLog[] logs, int index)
    {
        StartCoroutine(RuleInfo(logs, index));
    }

    private IEnumerator RuleInfo(PRIVORASocietyRankLog[] logs, int index)
    {

        if(logs == null || logs.Length<1)
        {
            titleTxt.gameObject.SetActive(true);
            yield break;
        }

        var info = logs.OrderByDescending(person => person.time).ToArray();

        for (int i = 0, n = info.Length; i < n; i++)
        {

            CMM.current.ui.show<PRIVORARankSocietyRecordItem>("Prefabs/UI/Rank/", conter_).load(info[i], index);
            // Waiting for the end of frame spreads row creation across frames, one row each.
            yield return new WaitForEndOfFrame();
        }
    }
}
