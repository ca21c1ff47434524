/*
 * Drives one guild bonus slot. loadData copies a slot record into the widgets, and the buy and
 * refresh buttons wired in Awake check lock, privilege and funds before opening a confirmation
 * board. Confirming starts a coroutine that sends the request with this slot's index and stores
 * the server reply. It then closes the board and hands the returned bonus list to the parent
 * board, which repopulates its slots. Each coroutine has its own busy flag, so a second confirm
 * while a request is pending does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One guild bonus slot on PRIVORAGuildBuffBoard: shows its lock, bought and cost state and runs buy or
/// reroll through a confirmation board.
/// </summary>
public class PRIVORAGuildBuffItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject lock_;
    [SerializeField]
    protected Text buffText_;
    [SerializeField]
    protected Text openTip_;
    [SerializeField]
    protected Button buyButton_;
    [SerializeField]
    protected Button refreshButton_;
    [SerializeField]
    protected Image buff_;
    [SerializeField]
    protected Image buffName_;
    [SerializeField]
    protected GameObject tip_;
    [SerializeField]
    protected Text buyCost_;
    [SerializeField]
    protected Text refreshCost_;

    /// <summary>
    /// Last record passed to loadData; the click handlers read its flags, so loadData must run
    /// before any click.
    /// </summary>
    PRIVORASocietyBuff societyBuff_;
    /// <summary>
    /// Slot position sent to the server as buffIndex for both buy and refresh.
    /// </summary>
    int index_;
    PRIVORAGuildBuffBoard parent_;

    private void Awake()
    {

        buyButton_.onClick.AddListener(OnBuyClick);
        refreshButton_.onClick.AddListener(OnFreshClick);

    }
    public void loadData(PRIVORASocietyBuff societyBuff, int index, PRIVORAGuildBuffBoard parent)
    {
        // A null record keeps the previously stored one, so the call just redraws the old data
        // with the new index and parent.
        if (societyBuff != null)
        {
            societyBuff_ = societyBuff;
        }
        index_ = index;
        parent_ = parent;
        // The effect shows only once bought, while the lock overlay and the name image follow
        // isLock in opposite directions.
        fx_.SetActive(societyBuff_.isBuyed);
        lock_.SetActive(societyBuff_.isLock);
        buffName_.gameObject.SetActive(!societyBuff_.isLock);
        // A positive buffId means a bonus is assigned, and its property record supplies the
        // description and both sprites. Otherwise the slot shows the opening-level hint and the
        // sprite for id 0.
        if (societyBuff_.buffId > 0)
        {
            var localSocietyBuff = PRIVORAEntityFactory.create<PRIVORASocietyProperty>(societyBuff_.buffId);
            buffText_.text = localSocietyBuff.memo;
            openTip_.text = "";
            string str = "GuildBuffName/";

            // English players get name sprites from the English folder; every other language uses
            // the default folder.
            if (CMM.current.useSystemLanguage == SystemLanguage.English)
            {
                str = "GuildBuffNameEn/";
            }
            buffName_.sprite = CMM.current.ui.createSprite(str, localSocietyBuff.resId);
            buff_.sprite = CMM.current.ui.createSprite<PRIVORASocietyProperty>(localSocietyBuff.resId);
        }
        else
        {
            buffText_.text = "";
            openTip_.text = string.Format(DFCI.DFClocalize("公会{0}级后开启"), societyBuff_.openLevel);
            buff_.sprite = CMM.current.ui.createSprite<PRIVORASocietyProperty>(0);
        }
        // A bought slot hides both buttons; a locked one keeps them visible but tinted black. Cost
        // labels show only when the slot is neither locked nor bought.
        buyButton_.gameObject.SetActive(!societyBuff_.isBuyed);
        refreshButton_.gameObject.SetActive(!societyBuff_.isBuyed);
        buyButton_.image.color = societyBuff_.isLock ? Color.black : Color.white;
        refreshButton_.image.color = societyBuff_.isLock ? Color.black : Color.white;
        tip_.SetActive(societyBuff_.isBuyed);
        buyCost_.gameObject.SetActive(!societyBuff_.isLock && !societyBuff_.isBuyed);
        refreshCost_.gameObject.SetActive(!societyBuff_.isLock && !societyBuff_.isBuyed);
        buyCost_.text = societyBuff_.costNumber.ToString();
        // Costs turn red when the record flags funds as short; otherwise the colour is 255/224/138
        // out of 255, about (1.0, 0.878, 0.541).
        buyCost_.color = societyBuff_.noBuyCost ? Color.red : new Color(255 / 255f, 224 / 255f, 138 / 255f);
        refreshCost_.text = societyBuff_.refreshCostNumber.ToString();
        refreshCost_.color = societyBuff_.noRefreshCost ? Color.red : new Color(255 / 255f, 224 / 255f, 138 / 255f);

    }

    protected void OnBuyClick()
    {
        // Checks run in order lock, privilege, funds; the first failure shows a 1.5 second message
        // and stops, so a locked slot never reports a privilege problem.
        if (societyBuff_.isLock)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("公会{0}级后开启"), societyBuff_.openLevel), 1.5f);
            return;
        }
        if (societyBuff_.noPrivilege)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("需公会长和副会长进行购买！"), 1.5f);
            return;
        }
        if (societyBuff_.noBuyCost)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会资金不足！"), 1.5f);
            return;
        }
        // The prompt uses the description currently in buffText_, which is empty when no bonus is
        // assigned.
        string str = string.Format(DFCI.DFClocalize("是否花费{0}公会资金购买{1}？"), societyBuff_.costNumber, this.buffText_.text);
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(str), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(BuySocietyBuff(board));
        };
    }

    protected void OnFreshClick()
    {
        if (societyBuff_.isLock)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("公会{0}级后开启"), societyBuff_.openLevel), 1.5f);
            return;
        }
        if (societyBuff_.noPrivilege)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("需公会长和副会长进行刷新！"), 1.5f);
            return;
        }
        if (societyBuff_.noRefreshCost)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会资金不足！"), 1.5f);
            return;
        }
        string str = string.Format(DFCI.DFClocalize("是否花费{0}公会资金刷新公会荣耀？"), societyBuff_.refreshCostNumber);
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(str), "");
        board.OnConfirm = () =>
        {
            StartCoroutine(RrefreshSocietyBuff(board));
        };
    }

    /// <summary>
    /// Busy flags for the two requests, cleared on both success and server error.
    /// </summary>
    bool refreshClick = false;
    bool buyClick = false;
    private System.Collections.IEnumerator RrefreshSocietyBuff(PRIVORAControllableConfirmBoard board)
    {
        if (refreshClick) { yield break;}
        refreshClick = true;
        var wrapper = new PRIVORARefreshSocietyBuffWrapper();
        wrapper.buffIndex = index_;
        yield return StartCoroutine(wrapper.sync());
        // On server error the confirmation board stays open, unlike the buy path, which closes it.
        if (wrapper.hasServerError)
        {
            refreshClick = false;
            yield break;
        }
        refreshClick = false;
        wrapper.syncToMemory();
        UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
        // The parent reload uses the bonus list carried back in the wrapper's reply, not this
        // slot's old record.
        parent_.LoadData(wrapper.society.societyBuffs);
     }

    private System.Collections.IEnumerator BuySocietyBuff(PRIVORAControllableConfirmBoard board)
    {
        if (buyClick) { yield break; }
        buyClick = true;
        var wrapper = new PRIVORABuySocietyBuffWrapper();
        wrapper.buffIndex = index_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // A failed purchase closes the board and clears the flag, leaving the slot as it was
            // last drawn.
            UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
            buyClick = false;
            yield break;
        }
        buyClick = false;
        wrapper.syncToMemory();
        UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
        parent_.LoadData(wrapper.society.societyBuffs);
    }

}
