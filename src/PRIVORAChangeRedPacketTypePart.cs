/*
 * Switches the send board's red packet type between Luck and Normal and keeps two labels matching
 * it. Awake sets the board to Luck and wires the button. Each click flips the type, refreshes the
 * board, then calls Show to rewrite both labels. Awake does not call Show, so the labels stay
 * unset until the first click or an outside call to Show.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 修改红包类型界面
/// </summary>
public class PRIVORAChangeRedPacketTypePart : MonoBehaviour
{
    [SerializeField]
    protected Text NowType_;        //现在的类型
    [SerializeField]
    protected Text TypeChange_;     //单击修改为的类型
    [SerializeField]
    protected Button BtnChange_;     //修改类型按钮

    [SerializeField]
    private PRIVORASendRedPacketBoard sendRedPacketBoard_;


    private void Awake()
    {
        // This overwrites whatever type the board held, so every time this part wakes, the board
        // starts as Luck.
        sendRedPacketBoard_.redPacketType_ = PRIVORARedPacketType.Luck; //默认为拼手气红包
        BtnChange_.onClick.AddListener(OnChangeClick);
    }

    /// <summary>
    /// 类型修改按钮
    /// </summary>
    private void OnChangeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Any value other than Luck counts as Normal here, so a click from any other type goes to
        // Luck.
        if (sendRedPacketBoard_.redPacketType_ == PRIVORARedPacketType.Luck)
        {
            sendRedPacketBoard_.redPacketType_ = PRIVORARedPacketType.Normal;
        }
        else
        {
            sendRedPacketBoard_.redPacketType_ = PRIVORARedPacketType.Luck;
        }
        // The board refreshes before the labels change, so it works from the new type.
        sendRedPacketBoard_.Refresh();
        Show();

    }

    public void Show()
    {
        if (sendRedPacketBoard_.redPacketType_ == PRIVORARedPacketType.Luck)
        {
            NowType_.text = "当前拼手气红包，";
            TypeChange_.text = "改为普通红包";
        }
        else
        {
            NowType_.text = "当前普通红包，";
            TypeChange_.text = "改为拼手气红包";
        }
    }
}
