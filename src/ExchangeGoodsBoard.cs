/*
 * Builds the exchange page from an ItemExchangeInfo request: the time window, then one
 * CupMatchRewardItemCell per offer, added one per frame. Each cell shows the offer's first group
 * item and opens ExchangeGoodsNumConfirm on tap; Onload rebuilds the whole page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item exchange activity page: lists the exchange offers of the current window
/// (ItemExchangeInfo); tapping an offer opens ExchangeGoodsNumConfirm for it, which reloads this
/// page (Onload) after an exchange.
/// </summary>
public class ExchangeGoodsBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text time_;
    [SerializeField]
    protected RectTransform content_;

    private IEnumerator loadIEnumerator_;

    void Start()
    {
        Onload();
    }

    public void Onload()
    {
        // Stopping the running load first keeps two builds from adding cells to content_ at once;
        // the new build clears content_ after its request returns.
        if (loadIEnumerator_ != null)
        {
            StopCoroutine(loadIEnumerator_);
        }
        loadIEnumerator_ = load();
        StartCoroutine(loadIEnumerator_);
    }

    private IEnumerator load()
    {
        ItemExchangeInfo wrapper = new ItemExchangeInfo();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // A failed request leaves the old cells and time text in place.
            yield break;
        }
        wrapper.syncToMemory();
        time_.text = string.Format("{0} ~ {1}", wrapper.startTime, wrapper.endTime);
        content_.CCRemoveAllChildren();
        if (wrapper.itemExchangeInfo == null)
        {
            yield break;
        }
        for (int i = 0; i < wrapper.itemExchangeInfo.Length; i++)
        {
            ExchangeInfo exchangeInfo = wrapper.itemExchangeInfo[i];
            CupMatchRewardItemCell cell = CMM.current.ui.show<CupMatchRewardItemCell>(content_);
            cell.loadData(exchangeInfo.exchangeGroup.groupItems[0]);
            Button button = cell.GetComponent<Button>();
            if (button == null)
            {
                // A cell whose prefab has no Button gets one so it can take taps.
                button = cell.gameObject.AddComponent<Button>();
            }
            // exchangeInfo is declared inside the loop, so each listener keeps its own offer
            // instead of the last one.
            button.onClick.AddListener(() => openExchange(exchangeInfo));
            yield return new WaitForEndOfFrame();
        }
    }

    private void openExchange(ExchangeInfo exchangeInfo)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ExchangeGoodsNumConfirm>(transform).loadData(exchangeInfo);
    }
}
