/*
 * Loads and shows the growth-fund activity (activity id 10) each time the board is enabled.
 * received fetches the activity from the server, keeps its accumulatedMoney as the purchase flag,
 * shows the date range, and rebuilds one GrowUpAwardItem per reward step. The buy button is shown
 * only while that flag is zero. Buying goes through a confirm dialog, then a buy request, and then
 * calls onload again so the button and items show the new state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GrowUpAwardBoard : MonoBehaviour
{
    [SerializeField] protected RectTransform content_;
    [SerializeField] protected Button ruleBtn_;
    [SerializeField] protected Button buyBtn_;
    [SerializeField] protected Text monoText_;
    /// <summary>
    /// Holds req.accumulatedMoney from the last load; zero means the fund has not been bought, and
    /// both the buy button's visibility and buyClick check it.
    /// </summary>
    private int isGetGrowUpAward;


    // Use this for initialization
    void Start()
    {
        buyBtn_.onClick.AddListener(buyClick);
    }
    void OnEnable()
    {
        onload();
    }
    public void onload()
    {
        StartCoroutine(received());
    }
    IEnumerator received()
    {
        LevelDiamondForAccumulatedWrapper req = new LevelDiamondForAccumulatedWrapper();
        req.activityId = 10;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();
        isGetGrowUpAward = req.accumulatedMoney;

        // An endTimeType of 1 hides the date label; any other value shows "start 至 end".
        if (req.endTimeType == 1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = string.Format("{0} 至 {1}", req.startTime, req.endTime);
        }

        // Clears the list first because this runs on every enable and after each purchase; without
        // it, the rows would pile up.
        content_.CCRemoveAllChildren();
        int count = req.steps.Length;
        for (int i = 0; i < count; i++)
        {
           CMM.current.ui.show<GrowUpAwardItem>(content_).loadData(req.steps[i]);
        }

        buyBtn_.gameObject.SetActive(isGetGrowUpAward == default(int));
    }
    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RuleBoard>().onload(10);
    }
    void buyClick()
    {
        if (isGetGrowUpAward == default(int))
        {
            // The purchase request runs only from the confirm callback, so closing the dialog
            // without confirming sends nothing.
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费1000钻石购买成长基金吗?")), "").OnConfirm = delegate
            {
                StartCoroutine(buySync());
            };
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("您已购买成长基金"), 1.5f);
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    IEnumerator buySync()
    {
        BuyLevelDiamondAccumulatedWrapper req = new BuyLevelDiamondAccumulatedWrapper();
        req.activityId = 10;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }

        req.syncToMemory();

        CMM.current.ui.showSingletonMessage(l.localize("已成功购买成长基金"), 1.5f);
        // Reloading fetches the new accumulatedMoney, which hides the buy button and refreshes
        // each step's state.
        onload();
    }
}
