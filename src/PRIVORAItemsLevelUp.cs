/*
 * Runs an equipment upgrade panel. loadData fills the two cells with the current and target item
 * ids and shows the success rate and cost. A click checks the player's match currency, charges it
 * locally when the club does not sync to the server, and starts IELevelUp. That coroutine settles
 * success either from a local roll or from the server's reply, and on success writes the new item
 * id into the club's lineup data and boards. It then reloads the panel for the next upgrade step,
 * or closes the panel when no such step exists; isClick blocks a second upgrade while one is
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


// DFC物品升级界面
public class PRIVORAItemsLevelUp : MonoBehaviour
{
    /// <summary>
    /// lower_ is loaded with the upgrade entry's id and higher_ with its upToId, so the two cells
    /// show the item before and after.
    /// </summary>
    [SerializeField]
    protected PRIVORAItemsLevelUpCell lower_;
    [SerializeField]
    protected PRIVORAItemsLevelUpCell higher_; 
    [SerializeField]
    protected Text desc_; 
    [SerializeField]
    protected Text cost_; 
    [SerializeField]
    protected Image result_;
    [SerializeField]
    protected Sprite[] results_;
    [SerializeField]
    protected Button levelUpBtn;
    [SerializeField]
    protected Button closeBtn;
    private PRIVORALineupBoard privoRaLineupBoard_;
    private PRIVORALineupItem lineupItem_;
    private PRIVORACoreGameArmorUpgrade coreGameArmorUpgrade_;
    /// <summary>
    /// Optional; when null, the club lineup entry update and the tip refresh on success are
    /// skipped.
    /// </summary>
    private PRIVORALineupCardTip privoRaLineupCardTip_;
    private bool isClick;

    // Use this for initialization
    void Start()
    {
        levelUpBtn.onClick.AddListener(levelUpClick);
        closeBtn.onClick.AddListener(closeClick);
    }

    /// <summary>
    /// Must be set before an upgrade succeeds, because the success path uses this board without a
    /// null check.
    /// </summary>
    public void setPRIVORALineupBoard(PRIVORALineupBoard privoRaLineupBoard)
    {
        this.privoRaLineupBoard_ = privoRaLineupBoard;
    }
    public void setPRIVORALineupCardTip(PRIVORALineupCardTip privoRaLineupCardTip)
    {
        this.privoRaLineupCardTip_ = privoRaLineupCardTip;
    }

    /// <summary>
    /// Must run before any click, since levelUpClick and IELevelUp read coreGameArmorUpgrade_;
    /// random is shown directly as the percent, e.g. 30 shows "30%".
    /// </summary>
    public void loadData(PRIVORALineupItem lineupItem, PRIVORACoreGameArmorUpgrade coreGameArmorUpgrade)
    {
        lineupItem_ = lineupItem;
        coreGameArmorUpgrade_ = coreGameArmorUpgrade;
        lower_.loadData(coreGameArmorUpgrade.id);
        higher_.loadData(coreGameArmorUpgrade.upToId);
        desc_.text =
            string.Format("1.装备升级成功几率为{0}%。\n2.失败只会消耗战术币，装备不变。",
                          coreGameArmorUpgrade.random);
        cost_.text = DFCI.MatchCodelocalize("升级") + "      "+ coreGameArmorUpgrade.costMatchMoney;
    }

    private void levelUpClick()
    {
        // Ignores repeat clicks until the running upgrade resets the flag.
        if (isClick)
        {
            return;
        }
        isClick = true;
        // The flag is cleared on this early exit so the player can try again after earning
        // currency.
        if (coreGameArmorUpgrade_.costMatchMoney > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"));
            isClick = false;
            return;
        }
        // The cost is only deducted locally when the club does not sync to the server; the online
        // path makes no local deduction here.
        if (!DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            DFCGM.current.PRIVORAPlayerClub.myMatchCurrency -= coreGameArmorUpgrade_.costMatchMoney;
        }
        CMM.current.playSoundEffect("Audio/Qualify/buy");
        StartCoroutine(IELevelUp());
    }

    /// <summary>
    /// The server rolls success when the club talks to it; offline the roll is made locally from
    /// the upgrade's success rate.
    /// </summary>
    private IEnumerator IELevelUp()
    {
        // Range(0, 100) on ints yields 0 to 99, so random 30 succeeds on 30 of 100 values; online
        // this roll is replaced by the server's answer.
        bool success = UnityEngine.Random.Range(0, 100) < coreGameArmorUpgrade_.random;
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {

            var wrapper = new PRIVORAUpgradeCoreGameArmorWrapper();
            wrapper.armorId = lineupItem_.id;
            yield return StartCoroutine(wrapper.sync());

            // On a server error no result image is shown and the panel stays open for a retry.
            if (wrapper.hasServerError)
            {
                isClick = false;
                yield break;
            }
            wrapper.syncToMemory();
            // The server reports success through a positive changeItemId.
            success = wrapper.changeItemId > 0;
        }

            result_.gameObject.SetActive(true);
            if (success)
            {
                CMM.current.playSoundEffect("Audio/Qualify/upgradeSuccess");
                lineupItem_.itemId = coreGameArmorUpgrade_.upToId;
                if (privoRaLineupCardTip_ != null)
                {
                    // Copies the new item id onto the club's lineup entry with the same id, if one
                    // is found, before the tip refreshes.
                    PRIVORALineupItem lineup = DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems.FirstOrDefault(a => a.id == lineupItem_.id);
                    if (lineup != null)
                    {
                        lineup.itemId = lineupItem_.itemId;
                    }
                    privoRaLineupCardTip_.Refresh();
                }
                DFCGM.current.PRIVORAPlayerClub.replaceArmor(lineupItem_);
                DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
                privoRaLineupBoard_.tacticAndFormationArea.OnCardPositionChanged(2);
                privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);
                // results_ needs at least two sprites: index 0 for success and index 1 for
                // failure.
                result_.sprite = results_[0];
                // Looks for an upgrade entry whose id is the new item id, e.g. after upgrading A
                // to B it searches for the entry with id B.
                coreGameArmorUpgrade_ = PRIVORAEntityFactory.
                    createBySource<PRIVORACoreGameArmorUpgrade>().FirstOrDefault(a => a.id == lineupItem_.itemId);
                // With no further upgrade step the panel closes; otherwise it reloads for the next
                // step.
                if (coreGameArmorUpgrade_ == null)
                {
                    closeClick();
                }
                else
                {
                    loadData(lineupItem_, coreGameArmorUpgrade_);
                }
            }
            else
            {
                CMM.current.playSoundEffect("Audio/Qualify/upgradeFail");
                result_.sprite = results_[1];
            }
        // Reached after both outcomes, so the next click is allowed.
        isClick = false;
    }
    public void closeClick()
    {
        transform.PRIVORAClose();
    }
}
