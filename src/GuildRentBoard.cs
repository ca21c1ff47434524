/*
 * Shows the guild rental board. Each time the board is enabled it fetches all lease entries from
 * the server, splits them into system entries (negative ids) and member entries, and sorts each
 * group. The combined list goes to a UIWarpContent, which fills GuildRentAskItem rows on demand.
 * Load is public so a row can refresh the list after a successful borrow. The buttons open the
 * request, lend and rule screens, gated on the player's remaining ask and help counts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GuildRentBoard : MonoBehaviour
{
  
    [SerializeField]
    private Text askCount_;
    
    [SerializeField]
    private Text helpCount_;
    
    [SerializeField]
    private Text askTime_;
    
    [SerializeField]
    private Text helpTime_;
    
    [SerializeField]
    private Button sendBtn_;
     
    [SerializeField]
    private Button rentBtn_;

    [SerializeField]
    private Button ruleBtn_;
    
    [SerializeField]
    private RectTransform contentTrans_;

    [SerializeField]
    private Scrollbar scrollBar_;

    private GuildInfoBoard guildInfoBoard_;

    /// <summary>
    /// Set by showTopLine when it clears the parent's displayUponTopLine; hideTopLine checks it to
    /// turn that flag back on.
    /// </summary>
    private bool toBallInfoFlag_;
    /// <summary>
    /// Indexed by the warp content's data index in onInitializeItem; each reload replaces it.
    /// </summary>
    private SocietyLeaseInfo[] tempLeaseInfos;

    private UIWarpContent warpContent;
    
    private void Awake()
    {
        sendBtn_.onClick.AddListener(sendClick);
        rentBtn_.onClick.AddListener(rentClick);
        ruleBtn_.onClick.AddListener(ruleClick);
        // Awake runs before OnEnable, so the parent reference is ready when hideTopLine first
        // runs.
        guildInfoBoard_ = GetComponentInParent<GuildInfoBoard>();
    }

    private void OnEnable()
    {
        hideTopLine();
        Load();
    }

    public void hideTopLine()
    {
        if (toBallInfoFlag_ && guildInfoBoard_ != null &&guildInfoBoard_.displayUponTopLine == false)
        {
            guildInfoBoard_.displayUponTopLine = true;
            // Moving the parent to the last sibling draws it above the other UI under the same
            // parent.
            guildInfoBoard_.transform.SetAsLastSibling();
        }
    }

    public void showTopLine()
    {
        if (guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = false;
            toBallInfoFlag_ = true;
        }
    }

    public void Load()
    {
        StartCoroutine(refresh());
    }

    private IEnumerator refresh (){
        var getSocietyRentWrapper = new GetSocietyRentWrapper();
        getSocietyRentWrapper.beginLeaseInfoNum = -1;
        getSocietyRentWrapper.endLeaseInfoNum = -1;
        yield return StartCoroutine(getSocietyRentWrapper.sync());
        // On a server error reload is skipped, so the rows and counters from the previous load
        // stay.
        if (getSocietyRentWrapper.hasServerError)
        {
            yield break;
        }
        getSocietyRentWrapper.syncToMemory();
        List<SocietyLeaseInfo> sysSocietyLeaseInfos = new List<SocietyLeaseInfo>();
        List<SocietyLeaseInfo> societyLeaseInfos = new List<SocietyLeaseInfo>();
        if (getSocietyRentWrapper.societyLeaseInfos != null)
        {
            for (int i = 0, len = getSocietyRentWrapper.societyLeaseInfos.Length; i < len; i++)
            {
                var temp = getSocietyRentWrapper.societyLeaseInfos[i];
                if (temp.societyLeaseId < 0)
                {
                    sysSocietyLeaseInfos.Add(temp);
                }
                else
                {
                    societyLeaseInfos.Add(temp);
                }
            }
            // System entries go in descending id order, for example -1, -3, -99. Member entries go
            // leaseState 0 before 1, and within each state the most recent lendCardTime comes
            // first.
            sysSocietyLeaseInfos = sysSocietyLeaseInfos.OrderByDescending(a => a.societyLeaseId).ToList();
            societyLeaseInfos = societyLeaseInfos.OrderBy(a => a.leaseState).ThenByDescending(a => a.lendCardTime.Ticks).ToList();
        }
        reload(sysSocietyLeaseInfos,societyLeaseInfos);
        yield return new WaitForEndOfFrame();
    }

    private void reload(List<SocietyLeaseInfo> sysSocietyLeaseInfos, List<SocietyLeaseInfo> societyLeaseInfos)
    {
        askCount_.text = (GM.current.playerClub.societyAskCount).ToString() + "/" +
                         (GM.current.playerClub.societyAskMaxCount).ToString();
        helpCount_.text = (GM.current.playerClub.societyHelpCount).ToString() + "/" +
                         (GM.current.playerClub.societyHelpMaxCount).ToString();

        UIExtend.CCRemoveAllChildren(contentTrans_);
       
        // Ids are sorted descending and are all negative, so -1 is first whenever it is present. A
        // settings placeholder goes on top only when -1 is missing: [-2, -5] gets one, [-1, -2]
        // does not.
        if (sysSocietyLeaseInfos.Count <= 0 || sysSocietyLeaseInfos[0].societyLeaseId != -1)
        {
            var temp = new SocietyLeaseInfo();
            temp.showSetting = true;
            // The placeholder needs leaseType 1 to pass the filter below.
            temp.leaseType = 1;
            sysSocietyLeaseInfos.Insert(0, temp);
        }
        sysSocietyLeaseInfos.AddRange(societyLeaseInfos);
        // The scrollbar is set back to 1 before the rows are rebuilt.
        scrollBar_.value = 1;
        
        // Only leaseType 1 entries are shown, in the order built above: placeholder, system
        // entries, then member entries.
        tempLeaseInfos = sysSocietyLeaseInfos.Where(a => a.leaseType == 1).ToArray();
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        // The callback is assigned before Init so that the rows Init creates are filled from
        // tempLeaseInfos.
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(tempLeaseInfos.Length);
    }

    void onInitializeItem(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<GuildRentAskItem>().load(tempLeaseInfos[dataIndex]);
    }
    
    private void sendClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opening the request screen needs at least one ask left, which is the same count
        // GuildRentAskItem checks before borrowing.
        if (GM.current.playerClub.societyAskCount > 0)
        {
            CMM.current.ui.show<GuildAskCard>();
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("请求次数已用完！"), 1.5f);
        }
    }
    
    private void rentClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        // Lending is gated on the help count shown in helpCount_.
        if (GM.current.playerClub.societyHelpCount > 0)
        {
            var board = CMM.current.ui.show<GuildCardBagBoard>();
            board.Board = 1;
            board.load(0, 0);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("借出次数已用完！"), 1.5f);
        }
    }
    
    private void ruleClick(){
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.show<LeagueRule>();
        board.load(RuleType.GuildRentRule);
        board.setTitleText("规则说明");
    }
}
