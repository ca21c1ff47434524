/*
 * Confirm dialog for a run of exchanges. It holds the text and count given by loadData and, on
 * confirm, hands that count to the exchange board found among its parents.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点金手连续使用弹框提示
/// </summary>
public class PRIVORAMoneyExchangeConfirmBoard : MonoBehaviour
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button cancelButton_;

    private PRIVORAMoneyExchangeBoard moneyExchangeBoard_;
    private int exchangeTimes_;

    private void Start()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        cancelButton_.onClick.AddListener(cancelClick);
        // The board is looked up in Start, so the dialog must be created under the exchange
        // board's hierarchy for confirm to reach it.
        moneyExchangeBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORAMoneyExchangeBoard>(this);
    }


    public void loadData(string textInfo,int exchangeTimes)
    {
        exchangeTimes_ = exchangeTimes;
        text_.text = textInfo;
    }
   

    private void confirmClick()
    {
        moneyExchangeBoard_.confirmBoardClick(exchangeTimes_);
        DestroyImmediate(transform.gameObject);
    }
    private void cancelClick()
    {
        transform.PRIVORAClose();
    }
}
