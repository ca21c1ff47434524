/*
 * Double-reward activity panel. Start requests activity 21, applies it to memory and shows its
 * date range. It then gives each DoubleFallDownItem under content_ its matching entry: a flag true
 * when doubleDay[i] equals 2, DoubleGotoType value i, the parent board and the parsed
 * doubleDayTime[i].
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 双倍下单
/// </summary>
public class DoubleFallDownBoard : MonoBehaviour
{
    [SerializeField]
    protected AllActivityBoard allActivityBoard_;

    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    private Text time;

    private DoubleFallDownItem[] doubleFallDownItems;
    void Start()
    {
        StartCoroutine(loadData());

    }

    private IEnumerator loadData()
    {
        GetDoubleDayActivityInfo doubleDay = new GetDoubleDayActivityInfo()
        {
            activityId = 21
        };
        yield return StartCoroutine(doubleDay.sync());
        if (doubleDay.hasServerError)
        {
            yield break;
        }
        doubleDay.syncToMemory();

        time.text = string.Format("{0} 至 {1}", doubleDay.startTime, doubleDay.endTime);

        // Child order decides the pairing: the i-th item gets the i-th server entries and enum
        // value i. DateTime.Parse throws on text it cannot parse.
        doubleFallDownItems = content_.GetComponentsInChildren<DoubleFallDownItem>();

        for (int i = 0; i < doubleFallDownItems.Length; i++)
        {
            doubleFallDownItems[i].loadData(doubleDay.doubleDay[i] == 2, (DoubleGotoType)i, allActivityBoard_, DateTime.Parse(doubleDay.doubleDayTime[i]));
        }
    }

    /// <summary>
    /// Items receive whatever parent is set when the request finishes.
    /// </summary>
    public void setMyParent(AllActivityBoard allActivityBoard)
    {
        allActivityBoard_ = allActivityBoard;
    }
}
