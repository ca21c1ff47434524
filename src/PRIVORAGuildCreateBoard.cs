/*
 * Drives the guild-creation dialog, where the player picks a guild emblem, types or randomly
 * generates a name, and pays diamonds to create the guild on the server. Start loads the emblem
 * table and shows a random entry, and the left and right buttons cycle through the table with
 * wraparound. Each emblem that is shown has its id stored for the create request. OnCreateClick
 * checks the table data, the club level, and the name's emptiness, length and forbidden words
 * before it opens a cost confirmation. Confirming checks the diamond balance, sends the create
 * request, and on success closes parent_ and opens the guild info board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class PRIVORAGuildCreateBoard : PRIVORAMaskBehaviour
{
    [SerializeField] protected Button RandNameButton_;
    [SerializeField] protected Button CreateButton_;
    [SerializeField] protected Button CancelButton_;
    [SerializeField] protected Button CancelButtonX_;
    [SerializeField] protected Button LeftButton_;
    [SerializeField] protected Button RightButton_;
    [SerializeField] protected InputField GuildNameText_;
    [SerializeField] protected Image UnionImage_;

    const ushort minIndex = 0;
    /// <summary>
    /// maxIndex is the last valid index into societyIconTab and is set in Start; unionimageindex is
    /// the position currently shown.
    /// </summary>
    ushort maxIndex;
    ushort unionimageindex;

    PRIVORASocietyIcons[] societyIconTab;
    /// <summary>
    /// Id of the emblem currently shown, which SendMsg sends as supportClubId.
    /// </summary>
    int unionID;
    /// <summary>
    /// Panel closed after a successful creation; if it is left null, the request still goes out but
    /// no panel is closed or opened.
    /// </summary>
    public Transform parent_;

    void Awake()
    {
        RandNameButton_.onClick.AddListener(OnRandNameClick);

        CreateButton_.onClick.AddListener(OnCreateClick);
        CancelButton_.onClick.AddListener(OnCancelClick);
        CancelButtonX_.onClick.AddListener(OnCancelClick);
        LeftButton_.onClick.AddListener(OnLeftClick);
        RightButton_.onClick.AddListener(OnRightClick);
    }

    IEnumerator Start()
    {
        societyIconTab = PRIVORAEntityFactory.createBySource<PRIVORASocietyIcons>();
        maxIndex = (ushort)(societyIconTab.Length-1);
        // Unity's integer Random.Range excludes its upper bound, so the first emblem is drawn from
        // 0 to maxIndex - 1. For example, with 5 icons maxIndex is 4 and the start index is 0 to
        // 3.
        unionimageindex = (ushort)UnityEngine.Random.Range(0, maxIndex);
        loadIconTab(unionimageindex);
        yield return new WaitForEndOfFrame();
    }

    void OnRandNameClick()
    {
        CMM.current.playSoundEffect("Audio/randomName");
        PRIVORAGuildRandomName[] allWordsAtRandom = PRIVORAEntityFactory.createBySource<PRIVORAGuildRandomName>();
        // Names are built from two word pools in the same table: rows with type 1 supply the first
        // part and rows with type 2 supply the second.
        PRIVORAGuildRandomName[] firstwords = allWordsAtRandom.Where(a => a.type == 1).ToArray();
        PRIVORAGuildRandomName[] lastwords = allWordsAtRandom.Where(a => a.type == 2).ToArray();

        //随机到的公会名字
        string[] guildNames = new string[20];
        // guildNames.Length / 20 is 20 / 20 = 1, so the loop runs once and writes a single
        // combined name into the input field.
        for (int i = 0; i < guildNames.Length / 20; i++)
        {
            //first + last  
            string first = firstwords[UnityEngine.Random.Range(0, firstwords.Length)].word;
            string last = lastwords[UnityEngine.Random.Range(0, lastwords.Length)].word;
            string name = first + last;

            guildNames[i] = name;
            GuildNameText_.text = guildNames[i];//随机填入公会名框
        }
    }


    void OnCreateClick()
    {
        // Constants row 1 supplies the minimum club level needed to create a guild.
        PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
        if (constData == null)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("表数据为空"), 1.5f);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.level < constData.societyCreateLv)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize(string.Format("俱乐部等级达到{0}级后开放此功能", constData.societyCreateLv)), 1.5f);
            return;
        }

        //公会名字不为空
        if (GuildNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        //字符不要超过七个
        if (GuildNameText_.text.Length > 7)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("字符不要超过七个"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }

        //过滤非法字符
        bool canUseWordFlag = true;
        PRIVORAForbidWord[] forbidWordArray = PRIVORAEntityFactory.createBySource<PRIVORAForbidWord>();
        // Every forbidden entry is checked even after a match, and a single substring hit in the
        // trimmed name rejects it.
        for (int i = 0; i < forbidWordArray.Length; i++)
        {
            if (GuildNameText_.text.Trim().Contains(forbidWordArray[i].character))
            {
                canUseWordFlag = false;
            };
        }
        if (!canUseWordFlag)
        {
            CMM.current.ui.showSingletonMessage(String.Format(DFCI.DFClocalize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }


        //真正的创建公会
        PRIVORAConfirmBoard confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", String.Format(DFCI.DFClocalize("你要花费{0}钻石创建公会么?"), DFCGM.current.PRIVORAPlayerClub.createSocietyDiamond));
        confirmBoard.OnConfirm = delegate ()
        {
            StartCoroutine(OnResetClick());
        };
    }


    protected virtual IEnumerator OnResetClick()
    {
        // The balance is checked only after confirmation; when it is short, a currency-shortage
        // panel opens and no request is sent.
        if (DFCGM.current.PRIVORAPlayerClub.diamond < DFCGM.current.PRIVORAPlayerClub.createSocietyDiamond)//钻石是否足够
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
            yield break;
        }

        yield return StartCoroutine(SendMsg());
    }

    IEnumerator SendMsg()
    {
        //组网络包
        PRIVORACreateSocietyWrapper createSocietyWrapper = new PRIVORACreateSocietyWrapper();
        // The untrimmed input text is sent, so the name goes out exactly as typed.
        createSocietyWrapper.societyName = GuildNameText_.text;
        createSocietyWrapper.supportClubId = unionID;

        //发送网络包
        yield return StartCoroutine(createSocietyWrapper.sync());
        // On a server error nothing is written to memory, and the dialog stays open for another
        // attempt.
        if (createSocietyWrapper.hasServerError) yield break;
        createSocietyWrapper.syncToMemory();
        
        //创建成功，打开公会面板
        if(parent_ != null)
        {
            UIDFCExtend.PRIVORAClose(parent_);
            CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildInfo);
        }

        yield return new WaitForEndOfFrame();
    }

    void OnCancelClick()
    {
        UIDFCExtend.PRIVORAClose(transform);
    }

    void OnLeftClick()
    {
        // Stepping left from 0 wraps to maxIndex, and stepping right from maxIndex wraps to 0.
        if (unionimageindex > 0)
            unionimageindex--;
        else
            unionimageindex = maxIndex;
        loadIconTab(unionimageindex);
    }

    void OnRightClick()
    {
        if (unionimageindex < maxIndex)
            unionimageindex++;
        else
            unionimageindex = 0;
        loadIconTab(unionimageindex);
    }

    /// <summary>
    /// The argument is used as an index into societyIconTab, and the load runs as a coroutine that
    /// ends by waiting for the end of the frame.
    /// </summary>
    public void loadIconTab(int societyPrivilegeId)
    {
        StartCoroutine(loadSocietyIconTab(societyPrivilegeId));
    }
    protected IEnumerator loadSocietyIconTab(int societyPrivilegeId)
    {
        PRIVORASocietyIcons uiConfig = societyIconTab[societyPrivilegeId];
        loadIconData(uiConfig, societyPrivilegeId);
        yield return new WaitForEndOfFrame();
    }

    public void loadIconData(PRIVORASocietyIcons societyIcon, int societyPrivilegeId)
    {
        // Besides showing the sprite for the entry's resource id, this records the entry's id so
        // the next create request uses the emblem on screen.
        UnionImage_.sprite = CMM.current.ui.createSprite<PRIVORASocietyIcons>(societyIcon.societyResId);
        unionID = societyIcon.id;
    }

}
