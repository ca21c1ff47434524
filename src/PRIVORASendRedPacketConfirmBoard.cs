/*
 * Shows a red-packet summary and sends it. Load keeps the PRIVORACreateRedPack and fills the
 * labels. The send button starts IESend, which copies the data into a PRIVORACreateRedPackWrapper
 * and syncs with the server. On success it posts a red-packet chat message to the Union channel
 * with the returned redPackId. The back button closes only this board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASendRedPacketConfirmBoard : PRIVORAMaskBehaviour
{
    #region 自动化生成

    [SerializeField]
    protected Text PackType_;
    [SerializeField]
    protected Text SocietyMoney_;
    [SerializeField]
    protected Text Diamond_;
    [SerializeField]
    protected Text PackNum_;
    [SerializeField]
    protected Text Word_;
    [SerializeField]
    protected Button BtnBack_;
    [SerializeField]
    protected Button BtnSend_;

    #endregion

    /// <summary>
    /// Indexed by createRedPack.type: 0 is normal and 1 is luck.
    /// </summary>
    private string[] type = new string[] { "普通红包", "拼手气红包" };

    private PRIVORACreateRedPack createRedPack_;//红包信息数据体对象
    /// <summary>
    /// awake
    /// </summary>
    private void Awake()
    {
        BtnBack_.onClick.AddListener(OnBackClick);
        BtnSend_.onClick.AddListener(OnSendClick);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    public void Load(PRIVORACreateRedPack createRedPack)
    {
        createRedPack_ = createRedPack;
        // An out-of-range type leaves PackType_ with its previous text.
        if (createRedPack_.type < 2 && createRedPack_.type >= 0)
        {
            PackType_.text = type[createRedPack_.type];
        }
        SocietyMoney_.text = createRedPack_.societyMoney.ToString();
        Diamond_.text = createRedPack_.diamond.ToString();
        PackNum_.text = createRedPack_.packetNumber.ToString();
        Word_.text = createRedPack_.content;
    }

    /// <summary>
    /// Set before the server call and cleared on both error and success, so taps made while a send
    /// is in flight are ignored.
    /// </summary>
    bool isExe = false;//是否正在执行数据

    /// <summary>
    /// 关闭按钮方法
    /// </summary>
    private void OnBackClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIDFCExtend.PRIVORAClose(transform, true);
    }
    /// <summary>
    /// 发送红包按钮方法
    /// </summary>
    private void OnSendClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IESend());
    }

    IEnumerator IESend()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;

        var createRedPackWrapper_ = new PRIVORACreateRedPackWrapper();
        createRedPackWrapper_.clubId = createRedPack_.clubId;
        createRedPackWrapper_.clubIdArr = createRedPack_.clubIdArr;
        createRedPackWrapper_.societyId = createRedPack_.societyId;
        createRedPackWrapper_.societyMoney = createRedPack_.societyMoney;
        createRedPackWrapper_.content = createRedPack_.content;
        createRedPackWrapper_.packetNumber = createRedPack_.packetNumber;
        createRedPackWrapper_.type = createRedPack_.type;
        yield return StartCoroutine(createRedPackWrapper_.sync());
        if (createRedPackWrapper_.hasServerError)
        {
            // On error the board stays open and a later tap can retry.
            isExe = false;
            yield break;
        }
        createRedPackWrapper_.syncToMemory();
        // Built from the redPackId and recipient array that come back in the wrapper after
        // syncToMemory.
        var sendData = DFCGM.current.chatManager.CreatePRIVORAChatRedPackMsg(createRedPackWrapper_.redPackId, 0,0, createRedPack_.content, createRedPackWrapper_.clubIdArr);
        // Type 0 gets the plain message; any other type gets the one inviting members to grab it.
        var msg = (createRedPackWrapper_.type == 0) ? "我发送了一个红包" : "我发送了一个红包，快来抢啊";
        DFCGM.current.chatManager.SendChatInfo(msg, PRIVORAChatChannel.Union, PRIVORAChatType.RedPacket, 0, sendData);
        isExe = false;

        // Closes transform.parent rather than this board's own transform.
        UIDFCExtend.PRIVORAClose(transform.parent, true);
    }
}
