/*
 * A payment-choice panel: the two toggles write the chosen method into the shared
 * CMM.current.payType, the buy button hands off to the caller's OnPay callback, and closing first
 * asks for confirmation. Awake makes WeChat the default choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PaySelectBoard : CCMaskBehaviour {
    [SerializeField] protected Text          Money_;
    [SerializeField] protected Toggle        WeChatTog_;
    [SerializeField] protected Toggle        AlipayTog_;
    [SerializeField] protected Button        BtnBuy_;
    [SerializeField] protected Button        BtnClose_;

    public  Action OnPay;

    void Awake () {
        WeChatTog_.onValueChanged.AddListener(onWeChatDataChanged);
        AlipayTog_.onValueChanged.AddListener(onAlipayDataChanged);
        BtnBuy_.onClick.AddListener(onBuyClick);
        BtnClose_.onClick.AddListener(onCloseClick);

        // Gives payType a value even if the user never touches a toggle.
        CMM.current.payType = SelleTorPayType.PayWeChat;
    }

    public void LoadData(Recharge recharge){
        Money_.text = string.Format("金额：<size=30>{0} </size>元<size=16>（{1}）</size>", recharge.price,recharge.name);
    }

    /// <summary>
    /// The sound plays on every change, including a toggle turning off, but only turning on writes
    /// payType.
    /// </summary>
    void onWeChatDataChanged(bool changed) {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (changed) {
            CMM.current.payType = SelleTorPayType.PayWeChat;
        }
    }

    void onAlipayDataChanged(bool changed) {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (changed) {
            CMM.current.payType = SelleTorPayType.PayAliPay;
        }
    }

    void onBuyClick () {
        // With no OnPay assigned, clicking buy does nothing.
        if (OnPay != null) {
            OnPay();
        }
    }

    void onCloseClick () {
        // The board closes only if the confirm dialog's OnConfirm runs.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("确定要退出支付？")), "").OnConfirm = () => {
            this.transform.CCClose(true);
        };
    }
}
