/*
 * Shortage prompt for money or diamonds. loadData stores the currency type, sets the message and
 * labels the confirm button. Confirm then opens the exchange or recharge board for that type
 * before destroying this prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyNotEnough : MonoBehaviour
{

    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button cancelButton_;
    [SerializeField]
    protected Text descirbeText_;
    [SerializeField]
    protected Text confirmButtonText_;

    /// <summary>
    /// Set only by loadData. If confirm is pressed without a Money or Diamond type, it only logs
    /// and destroys the prompt.
    /// </summary>
    private ClassType classType_; //默认为none   球钻可能不足  金钱可能不足

    void Start()
    {
        cancelButton_.onClick.AddListener(OnCancelClick);
        confirmButton_.onClick.AddListener(confirmClick);
    }
    public void loadData(ClassType classType, string describeText)
    {
        classType_ = classType;
        if (classType == ClassType.Diamond)
        {
            confirmButtonText_.text = "充值";
        }
        else if (classType == ClassType.Money)
        {
            confirmButtonText_.text = "确定";
        }
        descirbeText_.text = describeText;
    }
    private void confirmClick()
    {
        if (classType_ == ClassType.Money)
        {
            CMM.current.ui.show<MoneyExchangeBoard>();

        }
        else if (classType_ == ClassType.Diamond)
        {
            CMM.current.ui.show<RechargeDiamondBoard>();
        }
        else
        {
            Debug.Log("ClassType is not Money or Diamond");
        }
        // Destroys the prompt at once, unlike cancel, which closes it through UIExtend.CCClose.
        DestroyImmediate(transform.gameObject);
    }
    private void OnCancelClick()
    {
        UIExtend.CCClose(transform);
    }

}
