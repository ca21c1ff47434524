/*
 * Confirmation panel for a snowball shot. loadData shows either a free-shot count or the cost
 * item. Each button opens a ConfirmBoard whose confirm callback calls OnConfirm or OnCritConfirm
 * and then closes this panel. If the matching action is null, confirming does nothing and this
 * panel stays open. OnCancelClick calls OnCancel when it is set and closes the panel either way.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SnowBallWarConfirmBoard : MonoBehaviour
{
    [SerializeField] protected Button button_;
    [SerializeField] protected Button critbutton_;
    [SerializeField] protected TurntableRewardItemCell cell;

    [SerializeField] protected Text critDimond_;
    [SerializeField] protected Text critNumber_;
    [SerializeField] protected Text freeTxt_;

    public Action OnConfirm;
    public Action OnCritConfirm;
    public Action OnCancel;

    int freeNumber_;
    int critDiamond_;
    int diamond_;
    bool b_liClicked;

    private void Awake()
    {
        button_.onClick.AddListener(OnClick);
        critbutton_.onClick.AddListener(OnCritClcik);
    }

    public void loadData(ItemGroupItem item, int critDiamond, int freeNumber, int totalNumber)
    {
        // With free shots left, the free text shows and the item cell hides; at zero or below it
        // is the reverse, so freeNumber 0 hides the free text and shows the cell.
        freeTxt_.gameObject.SetActive(freeNumber > 0);
        freeTxt_.text = string.Format("免费：{0}次", freeNumber);
        cell.gameObject.SetActive(freeNumber <= 0);
        cell.loadData(item);
        cell.Changecount();
        critDimond_.text = critDiamond.ToString();
        // The item's number becomes the diamond cost quoted for a normal shot.
        diamond_ = item.number;
        critDiamond_ = critDiamond;
        freeNumber_ = freeNumber;
    }

    protected void OnClick()
    {
        if (b_liClicked)
        {
            return;
        }

        b_liClicked = true;

        CMM.current.playSoundEffect("Audio/hitButton");
        string consumeMsg = String.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 射门？", diamond_);
        // While free shots remain, the message leaves out the cost and shows the remaining free
        // count instead.
        if (freeNumber_ > 0)
        {
            consumeMsg = String.Format("确定射门? \n剩余免费次数: {0}", freeNumber_);
        }

        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", consumeMsg, "").OnConfirm = () =>
        {
            if (OnConfirm != null)
            {
                OnConfirm();
                this.transform.CCClose();
            }
        };

        b_liClicked = false;
    }

    private void OnCritClcik()
    {
        if (b_liClicked)
        {
            return;
        }

        b_liClicked = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            String.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 射门？", critDiamond_), "").OnConfirm = () =>
        {
            if (OnCritConfirm != null)
            {
                OnCritConfirm();
                this.transform.CCClose();
            }
        };

        b_liClicked = false;
    }

    /// <summary>
    /// Closes the panel even when no OnCancel action is set.
    /// </summary>
    public void OnCancelClick()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }

        this.transform.CCClose();
    }
}
