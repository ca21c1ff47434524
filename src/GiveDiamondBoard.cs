/*
 * Shows the diamond-gift screen: it waits for the player's club, syncs payment data from the
 * server, then fills the recharge buttons and the VIP progress bar. The club and area ids given to
 * loadData(int, int) are kept in fields and passed to every button. The parameterless loadData
 * runs the same load again with the stored ids, and a button calls it after a successful payment.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GiveDiamondBoard : CCMaskBehaviour
{
    //钻石界面
    [SerializeField]
    protected RectTransform boardRecharge_;
    [SerializeField]
    protected Image VIPText_;
    [SerializeField]
    protected CCLoadingBar vipExpBar_;

    private VIPReward[] vipReward;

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


    /// <summary>
    /// 加载数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator load()
    {
        // Waits one frame at a time until the player's club exists, because reloadVIP reads the
        // level and the recharge total from it.
        while(GM.current.playerClub==null)
        {
            yield return new WaitForEndOfFrame();
        }

        //VIP等级
        vipReward = CCEntityFactory.createBySource<VIPReward>();
        PaymentWrapper payment = new PaymentWrapper();
        yield return StartCoroutine(payment.sync());
        // On a server error the coroutine stops here, so neither the buttons nor the VIP display
        // change.
        if (payment.hasServerError)
        {
            yield break;
        }
        payment.syncToMemory();
        //load recharge info
        StartCoroutine(reloadBtn());

        reloadVIP(GM.current.playerClub.vipLevel, GM.current.playerClub.rechargeDiamond);
    }

    protected IEnumerator reloadBtn()
    {
        // Only recharge entries with typeId 4 become buttons. The i-th entry fills the i-th
        // GiveDiamondBtnItem under boardRecharge_.
        Recharge[] recharge = CCEntityFactory.createBySource<Recharge>().Where(a => a.typeId == 4).ToArray();
        if (recharge == null)
        {
            yield break;
        }
        GiveDiamondBtnItem[] reloadItem = boardRecharge_.GetComponentsInChildren<GiveDiamondBtnItem>();
        for (int i = 0; i < recharge.Length; i++)
            reloadItem[i].loadData(recharge[i], giveClubId_, giveClubAreaId_);
    }

    protected void reloadVIP(int vipLevel, int diamondExp)
    {
        VIPText_.sprite = CMM.current.ui.createSprite<VIPLevel>(vipLevel);
        for (int i = 0, l = vipReward.Length; i < l; i++)
        {
            // The next entry's requirement is the target. Example: a target of 500 and diamondExp
            // 385 leave 115 experience, shown as 11 yuan after integer division by 10.
            if (vipReward[i].id == vipLevel)
            {
                if (i <= 24)
                {
                    vipExpBar_.setValueMask(diamondExp, vipReward[i + 1].requirement);
                    topRightExpsText_.text = string.Format("再充值<color=#ff0033>{0}</color>元，可获得<color=#ff0033>{1}</color>经验,即可成为 <color=#ff0033> VIP.{2}</color>", (vipReward[i + 1].requirement - diamondExp) / 10, vipReward[i + 1].requirement - diamondExp, vipLevel + 1);
                }
                else
                {
                    // Past index 24, the bar is shown full at the entry's own requirement and the
                    // hint is hidden.
                    vipExpBar_.setValueMask(vipReward[i].requirement, vipReward[i].requirement);
                    topRightExpsText_.gameObject.SetActive(false);
                }

            }
        }
    }
}
