/*
 * Lets each player switch five chat channels (world, union, big horn, system and league) on or
 * off, storing the choice only in a local disk record keyed by channel id, area id and account id.
 * Awake builds that key, wires every button and then calls initOns, which loads the record, copies
 * its flags into GM.current.im and sets which buttons show. The per-channel click handlers change
 * only button visibility, so whether a channel's open button is active is the sole state held
 * until commit. buttonCommitClick turns that visibility back into 0/1 flags, writes them to the
 * record and GM.current.im, saves and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

// 每个玩家自己独有的聊天系统设置 只在本地保存 不占用服务器资源来实现这个功能
public class ChatSysSet : CCMaskBehaviour
{
    #region world

    // 世界频道
    [SerializeField]
    protected Button worldOpen_;

    [SerializeField]
    protected Button worldClose_;

    #endregion

    #region union

    // 军团频道
    [SerializeField]
    protected Button unionOpen_;

    [SerializeField]
    protected Button unionClose_;
    #endregion

    #region bigHorn

    // 大喇叭频道
    [SerializeField]
    protected Button bigHornOpen_;

    [SerializeField]
    protected Button bigHornClose_;

    #endregion

    #region system 

    // 系统频道
    [SerializeField]
    protected Button systemOpen_;

    [SerializeField]
    protected Button systemClose_;

    #endregion

    #region league

    // 联赛频道
    [SerializeField]
    protected Button leagueOpen_;

    [SerializeField]
    protected Button leagueClose_;
    #endregion

    #region 确定

    // 确定按钮
    [SerializeField]
    protected Button buttonCommit;

    #endregion

    // 聊天磁盘存储唯一标识
    private string soleStr;

    // Use this for initialization
    private void Awake()
    {
        // The key joins three ids with underscores; for example channel 3, area 12 and account
        // 9001 give "3_12_9001", and initOns and buttonCommitClick append "_ChatDiskData" to it
        // when loading the record.
        soleStr = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        worldOpen_.onClick.AddListener(onWorldOpenClick);
        worldClose_.onClick.AddListener(onWorldCloseClick);
        unionOpen_.onClick.AddListener(onUnionOpenClick);
        unionClose_.onClick.AddListener(onUnionCloseClick);
        bigHornOpen_.onClick.AddListener(onBigHornOpenClick);
        bigHornClose_.onClick.AddListener(onBigHornCloseClick);
        systemOpen_.onClick.AddListener(onSystemOpenClick);
        systemClose_.onClick.AddListener(onSystemCloseClick);
        leagueOpen_.onClick.AddListener(onLeagueOpenClick);
        leagueClose_.onClick.AddListener(onLeagueCloseClick);
        buttonCommit.onClick.AddListener(buttonCommitClick);
        // Must run after soleStr is built, because it loads the record through that key.
        initOns();
    }

    /// <summary>
    /// Mirrors Awake listener for listener; any button listener added there needs its matching
    /// removal here.
    /// </summary>
    private void OnDestroy()
    {
        worldOpen_.onClick.RemoveListener(onWorldOpenClick);
        worldClose_.onClick.RemoveListener(onWorldCloseClick);
        unionOpen_.onClick.RemoveListener(onUnionOpenClick);
        unionClose_.onClick.RemoveListener(onUnionCloseClick);
        bigHornOpen_.onClick.RemoveListener(onBigHornOpenClick);
        bigHornClose_.onClick.RemoveListener(onBigHornCloseClick);
        systemOpen_.onClick.RemoveListener(onSystemOpenClick);
        systemClose_.onClick.RemoveListener(onSystemCloseClick);
        leagueOpen_.onClick.RemoveListener(onLeagueOpenClick);
        leagueClose_.onClick.RemoveListener(onLeagueCloseClick);
        buttonCommit.onClick.RemoveListener(buttonCommitClick);
    }

    /// <summary>
    /// Restores the panel from the saved record. For each channel a flag of exactly 1 turns the
    /// channel on in GM.current.im and shows both buttons, while any other value turns it off and
    /// shows only the close button; the close buttons end up active on every path.
    /// </summary>
    private void initOns()
    {
        ChatDiskData chatDis = DiskDataFactory.createFromDisk<ChatDiskData>(soleStr + "_ChatDiskData");
        // With no record yet, every button is shown and the GM.current.im channel switches keep
        // their current values, so committing straight away stores 1 for all five channels.
        if (chatDis != null)
        {
            // 世界频道
            if (chatDis.flagOfWorldChannel == 1)
            {
                // The same pattern repeats below for union, big horn, system and league, each with
                // its own flag field and button pair.
                GM.current.im.worldChannelOn = true;
                worldClose_.gameObject.SetActive(true);
                worldOpen_.gameObject.SetActive(true);
            }
            else
            {
                GM.current.im.worldChannelOn = false;
                worldClose_.gameObject.SetActive(true);
                worldOpen_.gameObject.SetActive(false);
            }

            // 军团频道
            if (chatDis.flagOfUnionChannel == 1)
            {
                GM.current.im.unionChannelOn = true;
                unionClose_.gameObject.SetActive(true);
                unionOpen_.gameObject.SetActive(true);
            }
            else
            {
                GM.current.im.unionChannelOn = false;
                unionClose_.gameObject.SetActive(true);
                unionOpen_.gameObject.SetActive(false);
            }

            //大喇叭频道
            if (chatDis.flagOfBigHornChannel == 1)
            {
                GM.current.im.bigHornChannelOn = true;
                bigHornClose_.gameObject.SetActive(true);
                bigHornOpen_.gameObject.SetActive(true);
            }
            else
            {
                GM.current.im.bigHornChannelOn = false;
                bigHornClose_.gameObject.SetActive(true);
                bigHornOpen_.gameObject.SetActive(false);
            }

            //系统频道
            if (chatDis.flagOfSystemChannel == 1)
            {
                GM.current.im.systemChannelOn = true;
                systemClose_.gameObject.SetActive(true);
                systemOpen_.gameObject.SetActive(true);
            }
            else
            {
                GM.current.im.systemChannelOn = false;
                systemClose_.gameObject.SetActive(true);
                systemOpen_.gameObject.SetActive(false);
            }

            //联赛频道
            if (chatDis.flagOfLeagueChannel == 1)
            {
                GM.current.im.leagueChannelOn = true;
                leagueClose_.gameObject.SetActive(true);
                leagueOpen_.gameObject.SetActive(true);
            }
            else
            {
                GM.current.im.leagueChannelOn = false;
                leagueClose_.gameObject.SetActive(true);
                leagueOpen_.gameObject.SetActive(false);
            }
        }
        else
        {
            // 世界频道
            worldOpen_.gameObject.SetActive(true);
            // 军团频道
            unionOpen_.gameObject.SetActive(true);
            // 大喇叭频道
            bigHornOpen_.gameObject.SetActive(true);
            // 系统频道
            systemOpen_.gameObject.SetActive(true);
            // 联赛频道
            leagueOpen_.gameObject.SetActive(true);

            // 世界频道
            worldClose_.gameObject.SetActive(true);
            // 军团频道
            unionClose_.gameObject.SetActive(true);
            // 大喇叭频道
            bigHornClose_.gameObject.SetActive(true);
            // 系统频道
            systemClose_.gameObject.SetActive(true);
            // 联赛频道
            leagueClose_.gameObject.SetActive(true);
        }

    }
    #region wrold
    /// <summary>
    /// Hides the open button and leaves the close button showing, so buttonCommitClick will store 0
    /// for the world channel; the four open handlers below do the same for their channels.
    /// </summary>
    protected void onWorldOpenClick()
    {
        //开启世界频道
        worldOpen_.gameObject.SetActive(false);
        worldClose_.gameObject.SetActive(true);
    }
    #endregion

    #region union
    protected void onUnionOpenClick()
    {
        //开启军团频道
        unionOpen_.gameObject.SetActive(false);
        unionClose_.gameObject.SetActive(true);
    }
    #endregion

    #region bigHorn
    // 大喇叭频道开关
    protected void onBigHornOpenClick()
    {
        bigHornOpen_.gameObject.SetActive(false);
        bigHornClose_.gameObject.SetActive(true);
    }
    #endregion

    #region system

    // 系统频道开关
    protected void onSystemOpenClick()
    {
        systemOpen_.gameObject.SetActive(false);
        systemClose_.gameObject.SetActive(true);
    }
    #endregion

    #region league

    // 联赛频道开关
    protected void onLeagueOpenClick()
    {
        leagueOpen_.gameObject.SetActive(false);
        leagueClose_.gameObject.SetActive(true);
    }
    #endregion

    #region wrold
    /// <summary>
    /// Shows the open button again, so a commit stores 1 for the world channel; the close button
    /// stays active, and the four close handlers below follow the same steps.
    /// </summary>
    protected void onWorldCloseClick()
    {
        //关闭世界频道
        worldOpen_.gameObject.SetActive(true);
        worldClose_.gameObject.SetActive(true);
    }
    #endregion

    #region union
    protected void onUnionCloseClick()
    {
        //关闭军团频道
        unionOpen_.gameObject.SetActive(true);
        unionClose_.gameObject.SetActive(true);
    }
    #endregion

    #region bigHorn
    // 大喇叭频道开关
    protected void onBigHornCloseClick()
    {
        bigHornOpen_.gameObject.SetActive(true);
        bigHornClose_.gameObject.SetActive(true);
    }
    #endregion

    #region system

    // 系统频道开关
    protected void onSystemCloseClick()
    {
        systemOpen_.gameObject.SetActive(true);
        systemClose_.gameObject.SetActive(true);
    }
    #endregion

    #region league

    protected void onLeagueCloseClick()
    {
        leagueOpen_.gameObject.SetActive(true);
        leagueClose_.gameObject.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Loads the existing record first, or creates a new one when none is found, then overwrites
    /// only its five channel flags. Each channel's open button visibility becomes both its flag
    /// (active gives 1, hidden gives 0) and the matching GM.current.im switch.
    /// </summary>
    protected void buttonCommitClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        ChatDiskData chatDis = DiskDataFactory.createFromDisk<ChatDiskData>(soleStr + "_ChatDiskData");
        if (chatDis == null)
        {
            chatDis = new ChatDiskData();
        }

        // 世界频道
        if (worldOpen_.gameObject.activeSelf)
        {
            // activeSelf checks only the button's own active flag, not its parents', so the result
            // does not depend on whether the panel itself is visible.
            chatDis.flagOfWorldChannel = 1;
            GM.current.im.worldChannelOn = true;
        }
        else
        {
            chatDis.flagOfWorldChannel = 0;
            GM.current.im.worldChannelOn = false;
        }

        // 军团频道
        if (unionOpen_.gameObject.activeSelf)
        {
            chatDis.flagOfUnionChannel = 1;
            GM.current.im.unionChannelOn = true;
        }
        else
        {
            chatDis.flagOfUnionChannel = 0;
            GM.current.im.unionChannelOn = false;
        }

        //大喇叭频道
        if (bigHornOpen_.gameObject.activeSelf)
        {
            chatDis.flagOfBigHornChannel = 1;
            GM.current.im.bigHornChannelOn = true;
        }
        else
        {
            chatDis.flagOfBigHornChannel = 0;
            GM.current.im.bigHornChannelOn = false;
        }

        //系统频道
        if (systemOpen_.gameObject.activeSelf)
        {
            chatDis.flagOfSystemChannel = 1;
            GM.current.im.systemChannelOn = true;
        }
        else
        {
            chatDis.flagOfSystemChannel = 0;
            GM.current.im.systemChannelOn = false;
        }

        //联赛频道
        if (leagueOpen_.gameObject.activeSelf)
        {
            chatDis.flagOfLeagueChannel = 1;
            GM.current.im.leagueChannelOn = true;
        }
        else
        {
            chatDis.flagOfLeagueChannel = 0;
            GM.current.im.leagueChannelOn = false;
        }

        // By this point the flags set above have reached both the record and GM.current.im, and
        // the save happens before the panel closes on the next line.
        chatDis.saveResponse(soleStr);
        base.transform.CCClose(true);
    }
}
