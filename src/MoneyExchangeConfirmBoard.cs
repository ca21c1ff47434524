/*
 * Confirm dialog for a batch exchange: loadData stores the count and text, and Start wires the
 * buttons and finds the parent MoneyExchangeBoard. Confirm passes the count to that board and then
 * destroys the dialog; cancel closes it through CCClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyExchangeConfirmBoard : MonoBehaviour
{
    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button cancelButton_;

    private MoneyExchangeBoard moneyExchangeBoard_;
    private int exchangeTimes_;

    void Start()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        cancelButton_.onClick.AddListener(cancelClick);
        moneyExchangeBoard_ = this.CCFindInParents<MoneyExchangeBoard>();
    }

    public void loadData(string textInfo, int exchangeTimes)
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
        transform.CCClose(true);
    }
}
