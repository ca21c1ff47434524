/*
 * Shows the guild cup sign-up board. Each time it is enabled, it fetches the guild's sign-up
 * status from the server, lists the entry conditions and required items with unmet ones in red,
 * starts a round countdown and fills the per-round reward list. The sign-up button then uses the
 * cached club state to decide whether to open the player-selection board or show a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupMatchGuildSignUpBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button BtnSignUp_;
    [SerializeField]
    protected Text SignUpTxt_;
    [SerializeField]
    protected Text countdownTxt;
    [SerializeField]
    protected Text conditionsTxt;
    [SerializeField]
    protected Text ruleTxt;

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Transform outputs_;
    /// <summary>
    /// Label used in the "not met" message. It ends as the last unmet condition, or the item label
    /// when an item is unmet, because items are checked after conditions.
    /// </summary>
    string requiresName = "参赛条件";
    protected ItemGroup itemGroup;
    void Awake()
    {
        BtnSignUp_.onClick.AddListener(SignUpClick);
    }

    void SignUpClick()
    {
        StartCoroutine(OnSignUpClick());
    }
    /// <summary>
    /// Reads the player club data that load() last synced, so the outcome depends on that sync
    /// having finished.
    /// </summary>
    IEnumerator OnSignUpClick()
    {
        if (GM.current.playerClub.societyId == -1)
        {
            CMM.current.ui.showSingletonMessage("请先加入公会，由公会会长或副会长报名",1.5f);
            yield break;
        }
        // A signed value of 0 means not yet signed up. -2 means the requirements are not met. Any
        // other value, such as 1, does nothing here.
        if (GM.current.playerClub.signInfo.signed == 0)
        {
            // Only privilege ids 0 to 2 may sign up. This board closes once the player-selection
            // board is open.
            if (GM.current.playerClub.societyPrivilegeId < 3)
            {
                CMM.current.ui.show<GuildChoosePlayerBoard>().LoadData(null, true);
                UIExtend.CCClose(this.transform, true);
            }
            else
            {
                CMM.current.ui.showSingletonMessage("公会杯赛由会长和副会长进行报名", 1.5f);
            }


        }
        else if (GM.current.playerClub.signInfo.signed == -2)
        {
            CMM.current.ui.showSingletonMessage(requiresName+"不满足", 1.5f);
        }
    }
    public void OnEnable()
    {
        StartCoroutine(load());

    }
    /// <summary>
    /// Runs on every enable, so the board always reflects fresh server state.
    /// </summary>
    IEnumerator load()
    {
        RuleMemo ruleMemo = CCEntityFactory.create<RuleMemo>(25);
        ruleTxt.text = ruleMemo.memo;
        var request = new getSocietyCupMatchInfo()
        {
            matchId = GM.current.playerClub.matchId
        };
        yield return StartCoroutine(request.sync());
        // On a server error the coroutine stops early, so the rule text is the only thing filled
        // in.
        if (request.hasServerError) yield break;
        request.syncToMemory();
        // An already signed-up guild closes the board, but the rest of the method still runs.
        if (request.signInfo.signed == 1)
        {
            UIExtend.CCClose(this.transform, true);
        }
        string requiresText = "";
        for (int i = 0, length = request.signInfo.requires.Length; i < length; i++)
        {
            string validateText = string.Format("{0}：{1} - {2} \n", request.signInfo.requires[i].name, request.signInfo.requires[i].min, request.signInfo.requires[i].max);
            // Unmet conditions are wrapped in a rich-text red tag. Each one overwrites
            // requiresName, so the message names only the last one.
            if (request.signInfo.requires[i].qualified == 0)
            {
                validateText = string.Format("<color=red>{0}</color>", validateText);
                requiresName = request.signInfo.requires[i].name;
            }
            requiresText += validateText;

        }
        conditionsTxt.text = string.Format("{0}", requiresText);

        UIExtend.CCRemoveAllChildren(outputs_);
        itemGroup = request.signInfo.itemRequires;
        // requiresItem is read with the same index as groupItems, so the two arrays must line up.
        // Skipped entries (null or zero count) still use up an index.
        for (int i = 0, length = itemGroup.groupItems.Length; i < length; i++)
        {
            ItemGroupItem groupItem = itemGroup.groupItems[i];
            if (groupItem != null && groupItem.number > 0)
            {

                DisplayItem display = CMM.current.ui.show(System.Type.GetType("CupMatchRewardItemCell"), outputs_) as DisplayItem;
                display.loadData(groupItem);

                if (request.signInfo.requiresItem[i].qualified == 0)
                {
                    display.ChangeTetColor(Color.red);
                    requiresName = "参赛物品";
                }
            }
        }
        // Remaining time is truncated to whole seconds. For example, 90.7 s becomes 90; anything
        // under 1 s counts as ended.
        var limit = request.cupMatchSetting.curRoundEndTime - request.cupMatchSetting.serverCurrentTime;
        int remainSeconds = (int)limit.TotalSeconds;

        // When the countdown finishes, the board closes itself.
        if (remainSeconds > 0)
        {
            CountDown(countdownTxt, "倒计时：", remainSeconds, delegate (object param)
            {
                UIExtend.CCClose(transform, true);
            });
        }
        else
        {
            countdownTxt.text = "已结束";
            // Hiding the button stops sign-ups after the round has ended.
            BtnSignUp_.gameObject.SetActive(false);
        }
        StartCoroutine(reload());
    }
    /// <summary>
    /// Lists rewards from round 6 down to startRound, skipping rounds at or below 0. For example,
    /// startRound 3 yields rounds 6, 5, 4 and 3. winAwards is indexed by round number, so it needs
    /// at least 7 entries when round 6 is shown.
    /// </summary>
    IEnumerator reload()
    {
        UIExtend.CCRemoveAllChildren(contentTrans_);
        if (GM.current.playerClub.cupMatchSetting.winAwards != null)
            for (int i = 6, endRound = GM.current.playerClub.cupMatchSetting.startRound; i >= endRound; i--)
            {
                if (i <= 0) continue;
                CMM.current.ui.show<CupMatchRewardItem>(contentTrans_).loadData(i, GM.current.playerClub.cupMatchSetting.winAwards[i], 0, true);
                // Adds one reward item per frame, spreading the UI work across frames.
                yield return new WaitForEndOfFrame();
            }
    }


}
