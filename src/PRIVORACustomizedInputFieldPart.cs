/*
 * A numeric input field that keeps its value inside an int array of lower bound, current value and
 * upper bound, held in that order. OnEndEdit parses the typed text, clamps it against slots 0 and
 * 2, stores the result in slot 1, and may show a type-specific tip. show() then writes slot 1 back
 * into the field and pushes the change to the send board. Load or Refresh must run before any
 * edit, because boundaryValue_ stays null until one of them does.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包数值输入框
/// </summary>
public class PRIVORACustomizedInputFieldPart : MonoBehaviour
{
    [SerializeField]
    protected InputField Input_;

    [SerializeField]
    private PRIVORASendRedPacketBoard sendRedPacketBoard_;

    private PRIVORAMyInputType type_;

    /// <summary>
    /// 0下限1目前的值2上限
    /// </summary>
    private int[] boundaryValue_;


    private void Awake()
    {
        Input_.onEndEdit.AddListener(OnEndEdit);
    }

    /// <summary>
    /// 结束编辑
    /// </summary>
    /// <param name="input"></param>
    private void OnEndEdit(string input)
    {
        // Empty or blank input changes nothing and just shows the stored value again. Text that
        // is not a valid int is treated the same way.
        string input_ = input.Trim();
        int inputNumber;
        if (input_ != string.Empty && int.TryParse(input_, out inputNumber))
        {
            // If the value is unchanged, nothing is redrawn or synced with the board.
            if(inputNumber == boundaryValue_[1])
            {
                return;
            }
            // For bounds [1, 3, 10], typing 15 shows the upper tip and stores 10. If the upper
            // bound is not above the lower, slot 1 keeps its old value and the field just reverts
            // to it.
            if (inputNumber > boundaryValue_[2])
            {
                ShowTip(true);
                //如果上限大于下限
                if (boundaryValue_[2] > boundaryValue_[0])
                {
                    boundaryValue_[1] = boundaryValue_[2];
                }
            }
            else if (inputNumber < boundaryValue_[0])
            {
                // For bounds [1, 3, 10], typing 0 shows the lower tip and stores 1.
                ShowTip(false);
                boundaryValue_[1] = boundaryValue_[0];
            }
            else
            {
                boundaryValue_[1] = inputNumber;
            }

        }
        show();
    }

    //二种情况，上限超了，下限低了
    private void ShowTip(bool isHigher)
    {
        switch (type_)
        {
            case PRIVORAMyInputType.Diamond:
                if (isHigher)
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format("最高金额不得超过{0}！",boundaryValue_[2])), 1.5f);
                }
                else
                {
                    // The too-low message for diamonds depends on the board's current red packet
                    // type.
                    if(sendRedPacketBoard_.redPacketType_ == PRIVORARedPacketType.Luck)
                    {
                        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("金额不能低于红包数量！"), 1.5f);
                    }
                    else
                    {
                        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("不能低于最小金额！"), 1.5f);
                    }
                    
                }
                break;
            case PRIVORAMyInputType.PacketNumber:
                if (isHigher)
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("不能超过公会人数上限。"), 1.5f);
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("不能低于最小数量！"), 1.5f);
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="boundaryValue">0下限1目前的值2上限</param>
    /// <param name="type">输入类型</param>
    public void Load(int[] boundaryValue,PRIVORAMyInputType type)
    {
        Refresh(boundaryValue, type);
        show();
    }

    public void Refresh(int[] boundaryValue, PRIVORAMyInputType type)
    {
        type_ = type;
        // The array is kept by reference, not copied, so writes to slot 1 are seen by whoever
        // passed it in.
        boundaryValue_ = boundaryValue;
    }


    public void show()
    {
        Input_.text = boundaryValue_[1].ToString();
        synchroData();
    }

    private void synchroData()
    {
        // Diamond only asks the board to resync its money. PacketNumber passes the new count so
        // the board can update the diamond bounds. Any other type syncs nothing.
        switch (type_)
        {
            case PRIVORAMyInputType.Diamond:
                sendRedPacketBoard_.synchroSocietyMoney();
                break;
            case PRIVORAMyInputType.PacketNumber:
                sendRedPacketBoard_.synchrodiamondBoundaryValue(boundaryValue_[1]);
                break;
        }
    }
}
