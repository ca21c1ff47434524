/*
 * Shows a board for gifting diamonds to another club, together with the player's own VIP progress.
 * loadData(int, int) stores the target club id and area; load then fetches payment data, fills
 * gift buttons from type-4 recharge entries, and updates the VIP text and bar. The buttons receive
 * the stored ids, which stay 0 unless the two-argument overload ran first.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAGiveDiamondBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform boardRecharge_;

    [SerializeField]
    protected Text VIPText_;

    [SerializeField]
    protected PRIVORALoadingBar vipExpBar_;

    // 用于VIP升级
    private DFCVIPReward[] vipReward;

    [SerializeField]
    protected Text topRightExpsText_;

    private int giveClubId_;
    private int giveClubAreaId_;

    public void loadData(int giveClubId, int giveClubAreaId)
    {
        giveClubId_ = giveClubId;
        giveClubAreaId_ = giveClubAreaId;
        loadData();
    }
    public void loadData()
    {
        StartCoroutine(load());
    }

    IEnumerator load()
    {
        // With no player club loaded nothing is fetched or displayed.
        if (DFCGM.current.PRIVORAPlayerClub == null)
            yield break;

        // vipReward is filled before any request because reloadVIP reads it at the end of load.
        vipReward = PRIVORAEntityFactory.createBySource<DFCVIPReward>();

        var paymentWrapper = new PRIVORAPaymentWrapper();
        yield return StartCoroutine(paymentWrapper.sync());

        // On a payment sync error the buttons and VIP display are left as they were.
        if (paymentWrapper.hasServerError)
            yield break;
        else
            paymentWrapper.syncToMemory();

        yield return StartCoroutine(reloadBtn());
        reloadVIP(DFCGM.current.PRIVORAPlayerClub.vipLevel, DFCGM.current.PRIVORAPlayerClub.rechargeDiamond);
    }

    protected IEnumerator reloadBtn()
    {
        // Only recharge entries with typeId 4 feed the buttons; the i-th entry goes to the i-th
        // PRIVORAGiveDiamondBtnItem found under boardRecharge_.
        PRIVORARecharge[] rechargeOnly = PRIVORAEntityFactory.createBySource<PRIVORARecharge>()
                .Where(a => a.typeId == 4).ToArray();

        if (rechargeOnly == null)
            yield break;

        var giveDiamondBtns = boardRecharge_.GetComponentsInChildren<PRIVORAGiveDiamondBtnItem>();
        for (int i = 0; i < rechargeOnly.Length; i++)
        {
            giveDiamondBtns[i].loadData(rechargeOnly[i], giveClubId_, giveClubAreaId_);
        }
    }


    protected void reloadVIP(int vipLevel, int diamondExp)
    {
        // The header uses the player club's vipLevel rather than the vipLevel argument.
        VIPText_.text = string.Format("VIP{0}", DFCGM.current.PRIVORAPlayerClub.vipLevel);
        for (int i = 0, j = vipReward.Length; i < j; i++)
        {
            // Only the reward row whose id equals vipLevel updates the bar; for rows 0 to 9 the
            // target is the next row's requirement.
            if (vipReward[i].id == vipLevel)
            {
                if (i <= 9)
                {
                    vipExpBar_.setValueMask(diamondExp, vipReward[i + 1].requirement);
                    // Example: next requirement 1000 and diamondExp 250 give (1000 - 250) / 10 =
                    // 75 in the first slot and 750 in the second, by integer division.
                    topRightExpsText_.text = string.Format("再 充 值 <size=21>{0}</size> 元，可 获 得 <size=21>{1}</size> 经验, 即 可 成 为 <size=21> VIP.{2}</size>"
                            , (vipReward[i + 1].requirement - diamondExp) / 10, vipReward[i + 1].requirement - diamondExp, vipLevel + 1);
                }
                else
                {
                    // Past index 9 the bar is shown full at the current row's requirement and the
                    // hint text is hidden.
                    vipExpBar_.setValueMask(vipReward[i].requirement, vipReward[i].requirement);
                    topRightExpsText_.gameObject.SetActive(false);
                }
            }
        }
    }

}
