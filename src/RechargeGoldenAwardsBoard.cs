/*
 * Shows the player's VIP badge and progress, and binds the recharge records with typeId 3 to the
 * child golden-award buttons. Start calls loadData, which starts load and reloadBtn together. load
 * reads the VIPReward table and syncs payment data with the server. On success it binds the
 * buttons again and calls reload with the player's VIP level and recharged diamonds. reload finds
 * the reward row for the current level and measures progress against the next row.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
public class RechargeGoldenAwardsBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform boardRecharge_;

    [SerializeField]
    protected Image VIPText_;

    [SerializeField]
    protected CCLoadingBar vipExpBar_;

    private VIPReward[] vipReward;

    [SerializeField]
    protected Text topRightExpsText_;

    void Start()
    {
        loadData();
    }

    public void loadData()
    {
        StartCoroutine(load());
        StartCoroutine(reloadBtn());
    }

    IEnumerator load()
    {
        vipReward = CCEntityFactory.createBySource<VIPReward>();
        var sync = new PaymentWrapper();
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError == true)
            yield break;
        sync.syncToMemory();
        StartCoroutine(reloadBtn());
        reload(GM.current.playerClub.vipLevel, GM.current.playerClub.rechargeDiamond);
    }

    protected void reload(int vipLevel, int diamondExp)
    {
        VIPText_.sprite = CMM.current.ui.createSprite<VIPLevel>(vipLevel);
        for (int i = 0, length = vipReward.Length; i < length; i++)
        {
            if (vipReward[i].id == vipLevel)
            {
                // Up to row index 24 the bar and text aim at the next row's requirement. Later
                // rows fill the bar and hide the text.
                if (i <= 24)
                {
                    vipExpBar_.setValueMask(diamondExp, vipReward[i + 1].requirement);
                    // For a next requirement of 500 and diamondExp 320, the text shows 18 (integer
                    // division by 10), 180 and the level plus one.
                    topRightExpsText_.text = string.Format(
                        "再充值<color=#ff0033>{0}</color>元，可获得<color=#ff0033>{1}</color>经验,即可成为 <color=#ff0033> VIP.{2}</color>",
                        (vipReward[i + 1].requirement - diamondExp) / 10,
                        vipReward[i + 1].requirement - diamondExp,
                        vipLevel + 1
                        );
                }
                else
                {
                    vipExpBar_.setValueMask(vipReward[i].requirement, vipReward[i].requirement);
                    topRightExpsText_.gameObject.SetActive(false);
                }
            }
        }
    }

    protected IEnumerator reloadBtn()
    {
        var res = UniLinq.Enumerable.ToArray(CCEntityFactory.createBySource<Recharge>().Where(a => a.typeId == 3));
        if (res == null)
            yield break;
        var rechargeBtnItems = boardRecharge_.GetComponentsInChildren<RechargeGoldenAwardsBtnItem>();
        // Record i goes to child button i, so the board needs at least as many button children as
        // there are records.
        for (int i = 0; i < res.Length; i++)
        {
            rechargeBtnItems[i].loadData(res[i]);
        }

    }
}
