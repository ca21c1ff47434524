/*
 * Shows the VIP badge and progress bar, and binds the recharge records with typeId 5 to the child
 * ticket buttons. loadData starts load and reloadBtn together, so the buttons are bound at once
 * from local data and again after load's server sync succeeds. After that sync, reload takes the
 * player's VIP level and recharged diamonds and finds the matching VIPReward row, and the next
 * row's requirement sets the bar's target.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
public class RechargeTicketBoard : CCMaskBehaviour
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
                // For row indexes above 24 the bar shows that row's requirement as full and the
                // text is hidden.
                if (i <= 24)
                {
                    vipExpBar_.setValueMask(diamondExp, vipReward[i + 1].requirement);
                    // The first value is the missing experience divided by 10 in integers, so 95
                    // missing shows 9, then 95, then the next level.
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
        var res = UniLinq.Enumerable.ToArray(CCEntityFactory.createBySource<Recharge>().Where(a => a.typeId == 5));
        if (res == null)
            yield break;
        var rechargeBtnItems = boardRecharge_.GetComponentsInChildren<RechargeTicketBtnItem>();
        // Buttons are matched to records by position, so child order decides which record each
        // button pays for.
        for (int i = 0; i < res.Length; i++)
        {
            rechargeBtnItems[i].loadData(res[i]);
        }
    }
}
