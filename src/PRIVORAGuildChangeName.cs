/*
 * Lets the player rename their guild. The name field can be filled from two random word lists or
 * typed, and the change button validates it before asking for confirmation. Confirming checks the
 * player's diamonds against the cost read in Start, opens a top-up board if short, and otherwise
 * sends the name with the guild id. On success the new name is stored on the local guild record,
 * the enclosing guild info board is refreshed and this panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniLinq;

public class PRIVORAGuildChangeName : PRIVORAMaskBehaviour
{

    [SerializeField]
    protected Button RandNameButton_;
    [SerializeField]
    protected Button ChangeButton_;
    [SerializeField]
    protected Button CancelButton_;
    [SerializeField]
    protected InputField GuildNameText_;
    [SerializeField]
    protected Text costText_;
    /// <summary>
    /// Fallback cost used when constant record 1 is not found.
    /// </summary>
    int costDiamond = 1000;

    void Start()
    {
        var data = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
        if (data != null) costDiamond = data.changeSocietyNameDiamond;
        costText_.text = costDiamond.ToString();
        RandNameButton_.onClick.AddListener(OnRandNameClick);
        ChangeButton_.onClick.AddListener(OnChangeClick);
        CancelButton_.onClick.AddListener(OnCancelClick);
    }

    private void OnRandNameClick()
    {
        CMM.current.playSoundEffect("Audio/randomName");
        var gguildRandomNames = PRIVORAEntityFactory.createBySource<PRIVORAGuildRandomName>();
        // Joins one random word of type 1 with one of type 2. Integer Random.Range excludes its
        // upper bound, so indexes stay within 0..Length-1.
        var f = gguildRandomNames.Where(a => a.type == 1).ToArray();
        var s = gguildRandomNames.Where(a => a.type == 2).ToArray();
        var n1 = f[UnityEngine.Random.Range(0, f.Length)].word;
        var n2 = s[UnityEngine.Random.Range(0, s.Length)].word;
        var name = n1 + n2;
        GuildNameText_.text = name;
    }

    private void OnChangeClick()
    {
        if (GuildNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的内容为空！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // The empty check trims, but this length check uses the raw text, so spaces count toward
        // the limit: "  abcdef" has 8 characters and is rejected.
        if (GuildNameText_.text.Length > 7)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("字符不要超过七个"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // Stays true while no forbidden word is found. The loop keeps scanning after a match, but
        // any single match decides the result.
        bool inclue = true;
        var forbidWords = PRIVORAEntityFactory.createBySource<PRIVORAForbidWord>();
        for (int i = 0, c = forbidWords.Length; i < c; i++)
        {
            if (GuildNameText_.text.Trim().Contains(forbidWords[i].character))
            {
                inclue = false;
            }
        }
        if (!inclue)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return; ;
        }

        string message = string.Format(DFCI.DFClocalize("你要花费{0}钻石修改公会名字么?"), costDiamond);
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", message, "");
        board.OnConfirm = () =>
        {
            StartCoroutine(OnResetClick());
        };
    }

    protected IEnumerator OnResetClick()
    {
        // Diamonds are compared locally against the cached club value before any request is sent.
        if (DFCGM.current.PRIVORAPlayerClub.diamond < costDiamond)
        {
            var board = CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/");
            board.loadData(PRIVORAClassType.Diamond, "钻石不足！前往充值？");
            yield break;
        }

        yield return StartCoroutine(SendMsg());
    }

    private IEnumerator SendMsg()
    {
        var wrapper = new PRIVORAChangeSocietyNameWrapper();
        // The name is sent exactly as typed, without trimming.
        wrapper.name = GuildNameText_.text;
        wrapper.societyId = DFCGM.current.PRIVORAPlayerClub.society.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // Copies the sent name onto the cached guild so the info board refresh shows it without
        // another request.
        DFCGM.current.PRIVORAPlayerClub.society.name = wrapper.name;
        // The info board is looked up among this panel's parents.
        var board = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform);
        board.RefreshAll();
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("公会名修改成功！"), 1.5f);
        UIDFCExtend.PRIVORAClose(this.transform, true);


        yield return new WaitForEndOfFrame();

    }


    private void OnCancelClick()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
