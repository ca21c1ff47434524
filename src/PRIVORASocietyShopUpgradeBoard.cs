/*
 * Upgrades the society shop with society money. The player types an amount or uses the one-key
 * button, and the amount is checked on confirm. A confirmation dialog then starts the server
 * upgrade. After a successful upgrade the board reloads its progress and money and refreshes the
 * parent shop's society tab, and it closes itself once the shop reaches max level.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASocietyShopUpgradeBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected PRIVORASocietyShopProgress societyShopProgress;
    [SerializeField]
    protected Button buttonOneKey_;
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button cancelButton_;
    [SerializeField]
    protected InputField societyMoneyInput_;
    [SerializeField]
    protected Text societyMoneyText_;

    void Start() {
        buttonOneKey_.onClick.AddListener(OnOneKeyClick);
        confirmButton_.onClick.AddListener(OnConfirmClick);
        cancelButton_.onClick.AddListener(OnCancelClick);
        societyMoneyInput_.onEndEdit.AddListener(OnEndEdit);
        LoadData();
    }

    private void LoadData()
    {
        societyShopProgress.LoadData();
        societyMoneyText_.text = DFCGM.current.PRIVORAPlayerClub.societyMoney.ToString();
    }

    /// <summary>
    /// Clamps a typed amount twice: first to the money held, then to the exp still missing for max
    /// level. With 500 money, a max-level total of 1200 and current exp of 1000, an input of 800
    /// becomes 500 and then 200. An empty or blank input is left unchanged.
    /// </summary>
    private void OnEndEdit(string input)
    {
        string intpuTempt = input.Trim();
        if (intpuTempt != string.Empty)
        {
            int number = int.Parse(intpuTempt);
            if (number > DFCGM.current.PRIVORAPlayerClub.societyMoney)
            {
                number = DFCGM.current.PRIVORAPlayerClub.societyMoney;
            }

            // 如果超过了当前等级要求的金额
            var levelInfo = DFCGM.current.PRIVORAPlayerClub.GetMaxLevelInfo();
            if (levelInfo != null)
            {
                int raisingExp = levelInfo.totalExp - DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.exp;
                if (number > raisingExp)
                {
                    number = raisingExp;
                }
            }

            societyMoneyInput_.text = number.ToString();
        }
    }

    /// <summary>
    /// Fills in the exp needed for the next level only, capped by the money held. With 300 needed
    /// and 120 held it writes 120. Nothing happens at max level, and the field is left unchanged
    /// when the result is not positive.
    /// </summary>
    private void OnOneKeyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        var levelInfo = DFCGM.current.PRIVORAPlayerClub.GetNextLevelInfo();
        if (levelInfo == null)
            return;
        int raisingExp = levelInfo.totalExp - DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo.exp;

        if (raisingExp > DFCGM.current.PRIVORAPlayerClub.societyMoney)
        {
            raisingExp = DFCGM.current.PRIVORAPlayerClub.societyMoney;
        }
        if (raisingExp > 0)
        {
            societyMoneyInput_.text = raisingExp.ToString();
        }
    }

    /// <summary>
    /// Only empty input and amounts above the money held are rejected here; the max-level cap is
    /// applied only in OnEndEdit.
    /// </summary>
    private void OnConfirmClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (societyMoneyInput_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        int needSocietyMoney = int.Parse(societyMoneyInput_.text.Trim());
        if (needSocietyMoney > DFCGM.current.PRIVORAPlayerClub.societyMoney)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会资金不足!"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        var dialog = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你确定要花费{0}公会资金升级公会商店么?"), needSocietyMoney));
        // The amount is captured when the dialog opens, so later edits to the field do not change
        // what is spent.
        dialog.OnConfirm = () =>
        {
            StartCoroutine(OnUpgradeClick(needSocietyMoney));
        };

    }

    protected IEnumerator OnUpgradeClick(int needSocietyMoney)
    {
        var wrapper = new PRIVORAUpgradeSocietyShopWrapper();
        wrapper.needSocietyMoney = needSocietyMoney;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会商店升级成功！"), 1.5f);

        // Data is reloaded only after syncToMemory, so the progress bar and money text show the
        // values returned by the server.
        LoadData();
        GetComponentInParent<PRIVORAShopBoard>().RefreshData(PRIVORAShopBoardType.ShopSocietyBoard);

        // At max level no further upgrade is possible, so the board closes instead of staying
        // open.
        if (DFCGM.current.PRIVORAPlayerClub.isMaxLevel)
        {
            UIDFCExtend.PRIVORAClose(transform, true);
        }

        yield return new WaitForEndOfFrame();
    }


    private void OnCancelClick()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
