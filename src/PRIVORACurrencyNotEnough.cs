using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Defines the <see cref="PRIVORACurrencyNotEnough" />
/// </summary>
public class PRIVORACurrencyNotEnough : MonoBehaviour
{
    /// <summary>
    /// Defines the confirmButton_
    /// </summary>
    [SerializeField]
    protected Button confirmButton_;

    /// <summary>
    /// Defines the cancelButton_
    /// </summary>
    [SerializeField]
    protected Button cancelButton_;

    /// <summary>
    /// Defines the descirbeText_
    /// </summary>
    [SerializeField]
    protected Text descirbeText_;

    /// <summary>
    /// Defines the confirmButtonText_
    /// </summary>
    [SerializeField]
    protected Text confirmButtonText_;

    /// <summary>
    /// Defines the classType_
    /// </summary>
    private PRIVORAClassType classType_;

    /// <summary>
    /// The Start
    /// </summary>
    private void Start()
    {
        cancelButton_.onClick.AddListener(OnCancelClick);
        confirmButton_.onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="classType">加载抹平类型</param>
    /// <param name="describeText">描述文字</param>
    public void loadData(PRIVORAClassType classType, string describeText)
    {
        classType_ = classType;
        // Only Diamond and Money set a label; any other type keeps the prefab's button text.
        if (classType == PRIVORAClassType.Diamond)
        {
            confirmButtonText_.text = "充值";
        }
        else if (classType == PRIVORAClassType.Money)
        {
            confirmButtonText_.text = "确定";
        }

        descirbeText_.text = describeText;
    }

    /// <summary>
    /// The confirmClick
    /// </summary>
    private void confirmClick()
    {

        // Money opens the exchange board and Diamond opens the top-up board; either way this
        // prompt is then destroyed.
        if (classType_ == PRIVORAClassType.Money)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeBoard>("Prefabs/UI/Currency/");
        }
        else if (classType_ == PRIVORAClassType.Diamond)
        {
            CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
        }
        else
        {
            Debug.Log("PRIVORAClassType is not Money or Diamond");
        }

        // The object is destroyed immediately instead of being closed with PRIVORAClose as the cancel
        // path does.
        DestroyImmediate(transform.gameObject);
    }

    /// <summary>
    /// The OnCancelClick
    /// </summary>
    private void OnCancelClick()
    {
        transform.PRIVORAClose(true);
    }
}
