/*
 * Keeps a numeric input field between a minimum and a maximum for the red packet board, for either
 * the diamond amount or the packet count. Load stores the input type and a three-slot array, then
 * shows the current value. When editing ends, the typed number becomes the current value, or is
 * clamped to a bound with a tip. The field is then redrawn and the board is synced for the input's
 * type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Part_CustomizedInputField : MonoBehaviour
{

    [SerializeField]
    protected InputField Input_;
    [SerializeField]
    protected Button BtnAdd_;
    [SerializeField]
    protected Button BtnReduce_;
    [SerializeField]
    private SendRedPacketBoard sendRedPacketBoard_;
    /// <summary>
    /// 输入框类型
    /// </summary>
    private MyInputType type_;

    /// <summary>
    /// 边界值
    /// </summary>
    private int[] boundaryValue_;

    void Awake()
    {
        Input_.onEndEdit.AddListener(OnEndEdit);


    }

    /// <summary>
    /// 输入完毕时
    /// </summary>
    /// <param name="input"></param>
    void OnEndEdit(string input)
    {
        string inputValue = input.Trim();
        // Non-numeric or overflowing input changes nothing and just shows the stored value again.
        int value;
        // Example with bounds 10..100 and current value 50: "150" shows the high tip and sets 100,
        // "5" shows the low tip and sets 10, and "40" sets 40.
        if (inputValue != string.Empty && int.TryParse(inputValue, out value))
        {
            // Entering the current value again returns early, so neither the field nor the board
            // is refreshed.
            if (value == boundaryValue_[1])
            {
                return;
            }
            // A value above the maximum is clamped to the maximum only when the maximum is above
            // the minimum. Otherwise only the tip shows and the current value stays.
            if (value > boundaryValue_[2])
            {
                //大于最大值
                //显示提示
                ShowTip(true);


                //并将数值强制改为最大值
                if (boundaryValue_[2] > boundaryValue_[0])
                    boundaryValue_[1] = boundaryValue_[2];
            }
            else if (value < boundaryValue_[0])
            {
                //小于最小值
                //显示提示
                ShowTip(false);
                //并将数值强制改为最小值
                boundaryValue_[1] = boundaryValue_[0];
            }
            else
            {
                //赋值

                boundaryValue_[1] = value;

            }
        }
        //显示数据
        show();//更新数值
    }


    /// <summary>
    /// 超出边界的提示
    /// </summary>
    void ShowTip(bool isHigher)
    {

        // The tip depends on the input type and on the direction of the overflow. A low diamond
        // amount gets a different message when the board is set to Luck packets.
        switch (type_)
        {
            case MyInputType.Diamond:
                if (isHigher)
                {
                    // The maximum is placed into the text before localize is called.
                    CMM.current.ui.showSingletonMessage(l.localize(string.Format("最高金额不得超过{0}！", boundaryValue_[2])), 1.5f);

                }
                else
                {
                    if (sendRedPacketBoard_.redPacketType_ == RedPacketType.Luck)
                    {
                        //拼手气红包
                        CMM.current.ui.showSingletonMessage(l.localize("金额不能低于红包数量！"), 1.5f);

                    }
                    else
                    {
                        CMM.current.ui.showSingletonMessage(l.localize("不能低于最小金额！"), 1.5f);

                    }



                }
                break;
            case MyInputType.PacketNumber:
                if (isHigher)
                {

                    CMM.current.ui.showSingletonMessage(l.localize("不能超过公会人数上限。"), 1.5f);


                }
                else
                {
                    CMM.current.ui.showSingletonMessage(l.localize("不能低于最小数量！"), 1.5f);

                }

                break;
        }
    }

    public void Load(int unit, int[] boundaryValue, MyInputType type)
    {

        // Refresh only stores the type and the array. show then writes the current value into the
        // field and syncs the board.
        Refresh(unit, boundaryValue, type);
        show();


    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="boundaryValue"></param>
    /// <param name="type"></param>
    public void Refresh(int unit, int[] boundaryValue, MyInputType type)
    {

        type_ = type;
        boundaryValue_ = boundaryValue;

    }

    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {

        // Shows slot 1, so a clamped or rejected entry is replaced by the stored value.
        Input_.text = boundaryValue_[1].ToString();
        synchroData();

    }

    #region 同步数据
    void synchroData()
    {
        // A diamond input makes the board run synchroSocietyMoney. A packet-count input passes the
        // new count to synchrodiamondBoundaryValue.
        switch (type_)
        {
            case MyInputType.Diamond:
                sendRedPacketBoard_.synchroSocietyMoney();
                break;
            case MyInputType.PacketNumber:
                sendRedPacketBoard_.synchrodiamondBoundaryValue(boundaryValue_[1]);
                break;
        }
    }
    #endregion

}
