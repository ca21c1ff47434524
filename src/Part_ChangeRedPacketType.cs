/*
 * Switches the send board's red packet type between Luck and Normal, setting it to Luck on Awake.
 * Each click flips the type, has the board refresh, and then rewrites the two labels through Show.
 * Show is public and only reads the board's current type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Part_ChangeRedPacketType : MonoBehaviour
{

    [SerializeField]
    protected Text NowType_;
    [SerializeField]
    protected Text TypeChange_;
    [SerializeField]
    protected Button BtnChange_;
    [SerializeField]
    private SendRedPacketBoard sendRedPacketBoard_;

    private void Awake()
    {
        sendRedPacketBoard_.redPacketType_ = RedPacketType.Luck;
        BtnChange_.onClick.AddListener(OnChangeClick);
    }

    void OnChangeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        //切换
        if (sendRedPacketBoard_.redPacketType_ == RedPacketType.Luck)
        {
            sendRedPacketBoard_.redPacketType_ = RedPacketType.Normal;

        }
        else
        {
            sendRedPacketBoard_.redPacketType_ = RedPacketType.Luck;

        }
        // The board is refreshed before Show, so its values already match the new type when the
        // labels change.
        sendRedPacketBoard_.Refresh();
        Show();

    }

    /// <summary>
    /// 根据目前选择的红包类型切换文字内容
    /// </summary>
    public void Show()
    {

        //切换文字
        if (sendRedPacketBoard_.redPacketType_ == RedPacketType.Luck)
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
