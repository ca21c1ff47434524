/*
 * A single selectable buff row. OnLoad stores its context and fills the title, icon and
 * description, and shows the toggle only when buying is allowed. Switching the toggle on opens a
 * confirm dialog. Confirming runs IESelect, which sends the selection, closes the owning board on
 * success, and refreshes the climb tower board if one is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATowerBuffItem : MonoBehaviour
{
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Image icon_;
    [SerializeField]
    protected Text desc_;
    [SerializeField]
    protected Toggle togSelect_;
    private Transform parent_;
    private PRIVORATowerBuff towerBuff_;
    private bool canBuy_;
    private int stepId_;
    void Start()
    {
        togSelect_.onValueChanged.AddListener(onDataChanged);
    }

    /// <summary>
    /// Must be called before the toggle is used, because onDataChanged reads the canBuy_ and
    /// towerBuff_ values stored here.
    /// </summary>
    public void OnLoad(Transform parent, PRIVORATowerBuff towerBuff, int stepId, ToggleGroup togGroup, bool canBuy = false)
    {
        parent_ = parent;
        towerBuff_ = towerBuff;
        canBuy_ = canBuy;
        stepId_ = stepId;
        togSelect_.gameObject.SetActive(canBuy);
        togSelect_.group = togGroup;
        if (towerBuff != null)
        {
            title_.text = towerBuff.name;
            icon_.sprite = CMM.current.ui.createSprite<PRIVORATowerBuff>(towerBuff.id);
            desc_.text = towerBuff.memo;
        }
    }

    public void onDataChanged(bool changed)
    {
        // Only the switch-on event counts; switching off, or using an item loaded with canBuy
        // false, does nothing.
        if (changed)
        {
            if (!canBuy_)
            {
                return;
            }
            if (towerBuff_ != null)
            {
                CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(DFCI.DFClocalize("你确定要选择{0}吗?"),towerBuff_.name)).OnConfirm = () =>
                {
                    this.StartCoroutine(IESelect());
                };
            }
        }
    }

    IEnumerator IESelect()
    {
        PRIVORATowerSelectBuffWrapper selectBuff = new PRIVORATowerSelectBuffWrapper();
        selectBuff.buffId = towerBuff_.id;
        selectBuff.stepId = stepId_;
        yield return StartCoroutine(selectBuff.sync());
        // On a server error the coroutine stops: memory is not synced, no message appears and the
        // board stays open.
        if (selectBuff.hasServerError)
        {
            yield break;
        }

        selectBuff.syncToMemory();
        CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("您已选择{0}！"), towerBuff_.name));
        // parent_ is the board passed to OnLoad, so a successful selection closes the whole buff
        // list.
        parent_.PRIVORAClose();
        var towerCls = CMM.current.ui.GetComponentInChildren<PRIVORAClimbTowerBoard>();
        if (towerCls != null)
        {
            towerCls.Refresh();
        }
        yield break;
    }
}
