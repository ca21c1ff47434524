/*
 * Lets a guild member send a red packet paid from society money. Start clears the shared recipient
 * list and runs Load, which fetches the red-packet settings, stores the wrapper and society, fills
 * the labels and calls Refresh. Refresh builds two three-element bound arrays, [min, current,
 * max], for diamonds and packet count, based on redPacketType_, and passes them to the input
 * parts. synchroSocietyMoney, synchrodiamondBoundaryValue, RefreshCount and OnSendClick then read
 * index 1 as the current value and index 2 as the affordable maximum. OnSendClick fills default
 * recipients, validates, packs a PRIVORACreateRedPack and opens the confirm board with it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PRIVORASendRedPacketBoard : PRIVORAMaskBehaviour
{
    #region 自动化生成

    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Button btnColse_;
    [SerializeField]
    protected Button btnRecord_;
    [SerializeField]
    protected Text needSocietyMoney_;
    [SerializeField]
    protected Text totalSocietyMoney_;
    [SerializeField]
    protected Text switchScale_;
    [SerializeField]
    protected Text diamondName_;
    [SerializeField]
    protected PRIVORACustomizedInputFieldPart diamondInput_;
    [SerializeField]
    protected PRIVORAChangeRedPacketTypePart changeType_;
    [SerializeField]
    protected PRIVORACustomizedInputFieldPart packetNumInput_;
    [SerializeField]
    protected Text totalSocietyMemberNum_;
    [SerializeField]
    protected Button btnSelectMember_;
    [SerializeField]
    protected Text selectMemberNum_;
    [SerializeField]
    protected Text lastWord_;
    [SerializeField]
    protected InputField wordInput_;
    [SerializeField]
    protected Button btnSend_;
    [SerializeField]
    protected Text sendText_;

    /// <summary>
    /// Replaced by the guild member count in Load; it is the default count and the divisor in the
    /// per-packet limit.
    /// </summary>
    private int packetNum_ = 10;//红包数量
    /// <summary>
    /// Default total for a luck packet, used as index 1 of the diamond bounds.
    /// </summary>
    private int diamond_ = 100;//钻石
    private int perDiamond_ = 10;//默认单个公会币为十
    private int[] diamondBoundaryValue_;//红包界值数组[最小值,默认,最大值]
    private int[] packetNumBoundaryValue_;//红包数量界值数组[最小值,默认,最大值]
    private PRIVORAGetSocietyRedPackInfoWrapper getSocietyRedPackInfoWrapper_;
    private PRIVORASociety society_;

    #endregion

    /// <summary>
    /// Refresh and the synchro methods branch on this; only Normal and Luck are tested.
    /// </summary>
    public PRIVORARedPacketType redPacketType_;
    /// <summary>
    /// awake
    /// </summary>
    private void Awake()
    {
        btnColse_.onClick.AddListener(OnCloseClick);
        btnRecord_.onClick.AddListener(OnRecordClick);
        btnSelectMember_.onClick.AddListener(OnSelectMemberClick);
        btnSend_.onClick.AddListener(OnSendClick);
        wordInput_.onValueChanged.AddListener(onWordInputValueChange);
    }
    /// <summary>
    /// 刷新人数
    /// </summary>
    public void RefreshCount()
    {
        // Counts come from the shared selection list on the player club.
        selectMemberNum_.text = string.Format("选择会员（{0}）", DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.Count);
        // Only lowers the default packet count, never raises it: with 10 packets and 6 members
        // chosen, index 1 becomes 6 and the input is shown again.
        if (packetNumBoundaryValue_[1] > DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.Count)
        {
            packetNumBoundaryValue_[1] = DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.Count;
            packetNumInput_.show();
        }
    }
    /// <summary>
    /// start
    /// 加载数据
    /// </summary>
    private void Start()
    {
        // Clears any selection left from an earlier use of this board; OnSendClick treats a null
        // list as "all eligible members".
        DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs = null;
        StartCoroutine(Load());
    }
    private IEnumerator Load()
    {
        var wrapper = new PRIVORAGetSocietyRedPackInfoWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error, or a null society below, no labels are filled and Refresh is not
        // called, so society_ stays null and Refresh and synchrodiamondBoundaryValue return at
        // once.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        getSocietyRedPackInfoWrapper_ = wrapper;
        society_ = getSocietyRedPackInfoWrapper_.society;
        if (society_ == null)//防止数据异常导致界面无法打开
        {
            yield break;
        }
        if (society_.clubs != null)
        {
            // The default packet count equals the guild size, one packet per member.
            packetNum_ = society_.clubs.Length;
        }

        totalSocietyMoney_.text = society_.societyMoney.ToString();
        switchScale_.text = getSocietyRedPackInfoWrapper_.ratio + DFCI.DFClocalize(":1转换为公会币");
        totalSocietyMemberNum_.text = string.Format(DFCI.DFClocalize("公会共{0}人"), society_.clubs.Length);
        selectMemberNum_.text = DFCI.DFClocalize("选择会员（0）");
        wordInput_.characterLimit = getSocietyRedPackInfoWrapper_.textMaxLength;
        wordInput_.text = getSocietyRedPackInfoWrapper_.defaultContent;
        // Remaining characters = textMaxLength minus the default text length, e.g. 30 - 8 = 22.
        int tempNum = getSocietyRedPackInfoWrapper_.defaultContent.Length;
        lastWord_.text = string.Format(DFCI.DFClocalize("(还剩{0}字)"), getSocietyRedPackInfoWrapper_.textMaxLength - tempNum);
        // Shows the sends left today, totalSendNum - sendNum.
        sendText_.text = string.Format(DFCI.DFClocalize("发红包（{0}）"), getSocietyRedPackInfoWrapper_.totalSendNum - getSocietyRedPackInfoWrapper_.sendNum);
        changeType_.Show();
        Refresh();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Refresh()
    {
        // Guards calls made before Load has stored the society.
        if (society_ == null)
        {
            return;
        }
        if (redPacketType_ == PRIVORARedPacketType.Luck)
        {
            title_.text = DFCI.DFClocalize("拼手气红包");
            diamondName_.text = DFCI.DFClocalize("总公会币");
            // Packet count ranges from minNumber up to the member count, defaulting to packetNum_.
            packetNumBoundaryValue_ = new int[] { getSocietyRedPackInfoWrapper_.minNumber, packetNum_, society_.clubs.Length };
            // Luck maximum total = min(societyMoney / ratio, maxDiamond * packetNum_). With 5000
            // money and ratio 10 that is 500, and with maxDiamond 40 for 20 packets it is 800, so
            // the cap is 500. The minimum equals the packet count.
            int boundaryValue = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) > (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum_) ? getSocietyRedPackInfoWrapper_.maxDiamond * packetNum_ : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio);
            diamondBoundaryValue_ = new int[] { packetNum_, diamond_, boundaryValue };
        }
        else
        {
            title_.text = DFCI.DFClocalize("普通红包");
            diamondName_.text = DFCI.DFClocalize("单个公会币");
            packetNumBoundaryValue_ = new int[] { getSocietyRedPackInfoWrapper_.minNumber, packetNum_, society_.clubs.Length };
            // Normal maximum per packet = min((societyMoney / ratio) / packetNum_, maxDiamond),
            // with integer division: 500 / 20 = 25, below 40, so 25.
            int boundaryValue = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) / packetNum_ > getSocietyRedPackInfoWrapper_.maxDiamond ? getSocietyRedPackInfoWrapper_.maxDiamond : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) / packetNum_;
            // For normal packets the value is per packet, from 1 up to the cap, defaulting to
            // perDiamond_.
            diamondBoundaryValue_ = new int[] { 1, perDiamond_, boundaryValue };
        }
        // The arrays are rebuilt on every call, so earlier values are discarded and defaults
        // return.
        diamondInput_.Load(diamondBoundaryValue_, PRIVORAMyInputType.Diamond);
        packetNumInput_.Load(packetNumBoundaryValue_, PRIVORAMyInputType.PacketNumber);
    }

    /// <summary>
    /// 刷新社团资金
    /// </summary>
    public void synchroSocietyMoney()
    {
        // Only warns; the cost label is still updated.
        if (diamondBoundaryValue_[1] > diamondBoundaryValue_[2])
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会资金不足！"), 1.5f);
        }
        if (redPacketType_ == PRIVORARedPacketType.Luck)
        {
            // A luck value is a total, so cost = value * ratio. A normal value is per packet, so
            // it is also multiplied by the count: 25 * 10 * 20 = 5000.
            needSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio).ToString();
            return;
        }
        needSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1]).ToString();
    }

    /// <summary>
    /// 根据红包数量是否有足够社团资金去满足需要设置钻石最大值
    /// </summary>
    public void synchrodiamondBoundaryValue(int packetNum)
    {
        if (society_ == null)
        {
            return;
        }
        if (redPacketType_ == PRIVORARedPacketType.Luck)//拼手气红包
        {
            // A luck packet's total cannot be less than one diamond per packet.
            diamondBoundaryValue_[0] = packetNum;//每个红包最小钻石
            //最大钻石
            diamondBoundaryValue_[2] = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) > (getSocietyRedPackInfoWrapper_.maxDiamond * packetNum) ? getSocietyRedPackInfoWrapper_.maxDiamond * packetNum : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio);
            // If the total falls below the new minimum, it is raised and the input reloaded, and
            // the method returns before the cost label is updated.
            if (diamondBoundaryValue_[1] < diamondBoundaryValue_[0])
            {
                diamondBoundaryValue_[1] = packetNum;
                diamondInput_.Load(diamondBoundaryValue_, PRIVORAMyInputType.Diamond);
                return;
            }
        }
        else//普通红包
        {
            // Same per-packet cap as in Refresh, recomputed with the new packet count.
            int tempMaxDiamond = (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) / packetNum > getSocietyRedPackInfoWrapper_.maxDiamond ? getSocietyRedPackInfoWrapper_.maxDiamond : (society_.societyMoney / getSocietyRedPackInfoWrapper_.ratio) / packetNum;
            diamondBoundaryValue_[2] = tempMaxDiamond;
        }
        diamondInput_.Refresh(diamondBoundaryValue_, PRIVORAMyInputType.Diamond);
        if (redPacketType_ == PRIVORARedPacketType.Luck)//拼手气红包
        {
            needSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio).ToString();
            return;
        }
        // Normal cost uses packetNumBoundaryValue_[1], not the packetNum argument.
        needSocietyMoney_.text = (diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1]).ToString();
    }

    void onWordInputValueChange(string input)
    {
        int tempNum = input.Length;//发送文本的字符长度
        // wordInput_.characterLimit, set in Load, keeps input within textMaxLength.
        lastWord_.text = string.Format(DFCI.DFClocalize("(还剩{0}字)"), getSocietyRedPackInfoWrapper_.textMaxLength - tempNum);
    }
    /// <summary>
    /// 关闭按钮方法
    /// </summary>
    private void OnCloseClick()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// 红包记录按钮方法
    /// </summary>
    private void OnRecordClick()
    {
        CMM.current.ui.show<PRIVORARedPacketRecordBoard>("Prefabs/UI/RedPacket/", transform);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// 选择会员按钮方法
    /// </summary>
    private void OnSelectMemberClick()
    {
        // Passes maxWeekDiamond along with the members.
        CMM.current.ui.show<PRIVORARedPacketChoosePlayerBoard>("Prefabs/UI/RedPacket/").LoadData(society_.clubs, getSocietyRedPackInfoWrapper_.maxWeekDiamond);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// 发红包按钮方法
    /// </summary>
    private void OnSendClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        //发送选项框，等于0 表示为会员管理那边没有做选择时，表示全部选中
        if (DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs == null || DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.Count == 0)
        {
            var clubIDs = new List<int>();
            for (int i = 0, n = society_.clubs.Length; i < n; i++)
            {
                // Members at or above the weekly limit are left out of the default list.
                if (society_.clubs[i].weekDiamond < getSocietyRedPackInfoWrapper_.maxWeekDiamond)//会员的钻石数目小于每周红包钻石限制
                {
                    clubIDs.Add(society_.clubs[i].id);
                }
            }
            DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs = clubIDs;//默认为全部选中
        }

        // The checks run in order: daily send count, funds, then packet count against recipients;
        // the first failure shows its message and stops.
        if (getSocietyRedPackInfoWrapper_.sendNum >= getSocietyRedPackInfoWrapper_.totalSendNum)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("今日可发红包次数已用完！"), 1.5f);
            return;
        }
        if (diamondBoundaryValue_[1] > diamondBoundaryValue_[2])
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会资金不足！"), 1.5f);
            return;
        }
        if (packetNumBoundaryValue_[1] > DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.Count)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("红包数量不能超过选择的会员人数！"), 1.5f);
            return;
        }
        // Declared without new, so the type is a struct and every field is assigned before it is
        // passed on.
        PRIVORACreateRedPack data;
        data.clubId = DFCGM.current.PRIVORAPlayerClub.id;
        data.clubIdArr = DFCGM.current.PRIVORAPlayerClub.selectSendClubIDs.ToArray();
        data.societyId = DFCGM.current.PRIVORAPlayerClub.societyId;
        if (redPacketType_ == PRIVORARedPacketType.Normal)
        {
            // Normal: per-packet value times count. With 5 per packet, ratio 10 and 8 packets,
            // that is 400 society money and 40 diamonds.
            data.societyMoney = diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio * packetNumBoundaryValue_[1];
            data.diamond = diamondBoundaryValue_[1] * packetNumBoundaryValue_[1];
        }
        else
        {
            // Luck: index 1 is already the total.
            data.societyMoney = diamondBoundaryValue_[1] * getSocietyRedPackInfoWrapper_.ratio;
            data.diamond = diamondBoundaryValue_[1];
        }
        data.content = wordInput_.text;
        data.packetNumber = packetNumBoundaryValue_[1];
        data.type = (int)redPacketType_;
        CMM.current.ui.showPRIVORAScale<PRIVORASendRedPacketConfirmBoard>("Prefabs/UI/RedPacket/", transform).Load(data);//获取预制并赋值
    }
}
