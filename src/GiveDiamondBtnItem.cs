/*
 * Holds one recharge option on the gift board and runs its purchase flow. loadData stores the
 * recharge and the target club and area. A click first asks the server whether payment is allowed,
 * then either shows an error board with the returned code or starts the payment. On success, the
 * owning GiveDiamondBoard reloads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GiveDiamondBtnItem : MonoBehaviour
{
    //副标题
    [SerializeField]
    protected Text subTitle_;
    //充值按钮
    [SerializeField]
    protected Button itemButton_;
    private Recharge recharge_;

    private GiveDiamondBoard giveDiamondBoard_;
    private int giveClubId_;
    private int giveClubAreaId_;
    private PaymentMaskBoard paymentMaskBoard;

    private void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="recharge"></param>
    public void loadData(Recharge recharge, int giveClubId, int giveClubAreaId)
    {
        recharge_ = recharge;

        subTitle_.text = recharge.memo.Replace("\\n", "\n");
        giveClubId_ = giveClubId;
        giveClubAreaId_ = giveClubAreaId;
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Nothing happens until loadData has supplied a positive club id. An area id of -99 also
        // blocks the purchase.
        if (giveClubId_ > 0&&giveClubAreaId_!=-99)
        {
            StartCoroutine(IsCanPay());
        }                    
    }
    private IEnumerator IsCanPay()
    {
        IsCanPay send = new IsCanPay();
        yield return StartCoroutine(send.sync());
        // A server error ends the flow silently, with no board and no payment.
        if (send.hasServerError)
        {
            yield break;
        }
        else
        {
            send.syncToMemory();
            //is can't pay
            if(send.isCanPay==1)
            {
                // The paycode from the response decides what the error board shows.
                CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/",CMM.current.uiStay.gameObject.transform).setCode(send.paycode);
            }
            else
            {
                SelectPayType();
            }
        }
    }

    protected void SelectPayType()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }
    private void OnPay()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }
    protected IEnumerator OnRechargeDiamondItemClick()
    {
        // Looked up on each purchase, because OnPaySuccess reloads through this reference.
        giveDiamondBoard_ = UIExtend.CCFindInParents<GiveDiamondBoard>(this.transform);
        // The mask board is created once per item and reused on later purchases. Only its success
        // callback is reassigned each time.
        if (paymentMaskBoard == null)
        {
            paymentMaskBoard = CMM.current.ui.show<PaymentMaskBoard>(this.giveDiamondBoard_.transform);
        }
        CMM.current.isPaying = true;
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        // The recharge id, memo and name go to the payment call together with the stored club and
        // area ids.
        CMM.current.payment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, ExchangeType.Diamond, giveClubId_, giveClubAreaId_);
        CMM.current.sumitChannelData(UPayGameGloableParams.PAY_TAG);

        yield return new WaitForEndOfFrame();
    }

    private void OnPaySuccess()
    {
        Debug.Log("RechargeDiamondBtnItem OnChargeSuccess : " + GM.current.playerClub.lastOurTransId);
        giveDiamondBoard_.loadData();
    }
}
