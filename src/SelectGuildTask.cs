/*
 * Shows the details of one selected guild task and drives its accept, abandon, go-to, complete and
 * post buttons. loadData highlights the chosen GuildTaskItem and fills the texts by task type. It
 * computes isComplateTrue, toggles the buttons from the task and daily states, and rebuilds both
 * reward lists. Item tasks also store itemType and itemId, which ArmorClick and GoToClick reuse.
 * Accept, abandon and complete each send a server request in a coroutine guarded by its own busy
 * flag. The abandon button's image color records whether abandoning is allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectGuildTask : MonoBehaviour {

    [SerializeField] protected Text NameText_;
    [SerializeField] protected Text DescText_;
    [SerializeField] protected Text ItemText_;
    [SerializeField] protected Image color_;
    [SerializeField] protected Image avatar_;

    [SerializeField] protected Button BtnArmor_;            //装备信息按钮
    [SerializeField] protected RectTransform personRewardContentTrans_;
    [SerializeField] protected RectTransform societyRewardContentTrans_;

    [SerializeField] protected Button AcceptButton_;
    [SerializeField] protected Button GoToButton_;
    [SerializeField] protected Text GoToText_;
    [SerializeField] protected Button ComplateButton_;
    [SerializeField] protected Button PostButton_;          // 提交材料按钮
    [SerializeField] protected Button AbandonButton_;       // 放弃按钮

    /// <summary>
    /// loadData writes this field, and every click handler reads it, so a task must be loaded
    /// before any button is used.
    /// </summary>
    public GuildTaskItem selectGuildTaskItem_;              // 选择的任务
    /// <summary>
    /// Set in loadData for Item and Arena_Rank tasks. Other task types reset it to false on each
    /// load.
    /// </summary>
    private bool isComplateTrue = true;                     // 材料填写是否正确及是否足够

    /// <summary>
    /// itemId and itemType are set only by Item tasks; other task types leave the previous values
    /// in place.
    /// </summary>
    private int itemId;
    private ClassType itemType;


    private GuildTaskBoard guildTaskBoard_;

    void Awake () {

        AcceptButton_.onClick.AddListener (AcceptClick);
        GoToButton_.onClick.AddListener (GoToClick);
        ComplateButton_.onClick.AddListener (ComplateClick);
        PostButton_.onClick.AddListener (OnPostClick);
        AbandonButton_.onClick.AddListener (AbandonClick);
        BtnArmor_.onClick.AddListener (ArmorClick);

        // Searches upward from this object; the result is null if no GuildTaskBoard is found, a
        // case that Goto checks for.
        guildTaskBoard_ = GetComponentInParent<GuildTaskBoard> ();
    }

    /// <summary>
    /// Each flag blocks a second coroutine of the same kind while its request is pending.
    /// </summary>
    private bool isExe2 = false;
    private bool isExe1 = false;
    private bool isExe = false;
    /// <summary>
    /// Unity stops coroutines when the object is deactivated, so the flags are cleared here to keep
    /// an interrupted request from leaving one set.
    /// </summary>
    void OnEnable () {
        isExe = false;
        isExe2 = false;
        isExe1 = false;
    }

    public void loadData (GuildTaskItem selectItem) {
        if (selectItem != null) {
            selectItem.select_.SetActive (true);
        }

        // The old highlight is cleared only when a task with a different id is chosen; selecting
        // the same task again keeps it lit.
        if (selectGuildTaskItem_ != null && selectGuildTaskItem_.stask_.taskId != selectItem.stask_.taskId)
            selectGuildTaskItem_.select_.SetActive (false);

        selectGuildTaskItem_ = selectItem;
        NameText_.text = selectItem.taskRule_.name;
        DescText_.text = selectItem.taskRule_.memo;
        ItemText_.gameObject.SetActive (true);
        // Reset on each load because only Item tasks change this label.
        GoToText_.text = "前往";
        isComplateTrue = false;

        switch (selectItem.taskRule_.taskType) {
            case SocietyTaskType.Item:
                // taskParameter2 holds "type_id"; for example, "3_1001" gives itemType
                // (ClassType)3 and itemId 1001.
                string[] tempItemIds = selectItem.taskRule_.taskParameter2.Split ('_');
                itemType = (ClassType) Convert.ToInt32 (tempItemIds[0]);
                itemId = Convert.ToInt32 (tempItemIds[1]);
                // itemCount is the player's own matching stack; item is a new entity used for the
                // name and icons when the player holds none.
                Item itemCount = GM.current.playerClub.items.FirstOrDefault (a => a.type == itemType && a.id == itemId);
                Item item = CCEntityFactory.create (itemType, itemId) as Item;
                // Holding 4 against a target of 10 shows 4/10.
                if (itemCount != null)
                    ItemText_.text = string.Format ("{0}：{1}/{2}", itemCount.name, itemCount.number, selectItem.taskRule_.taskParameter1);
                else
                    ItemText_.text = string.Format ("{0}：{1}/{2}",item.name, 0, selectItem.taskRule_.taskParameter1);

                // The icon sprite is always looked up as ClassType.Armor, whatever itemType is.
                avatar_.sprite = CMM.current.ui.createSprite(ClassType.Armor, item.resId);
                color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
                // The task is complete when the held count is at least the target; 10 held against
                // a target of 10 counts.
                isComplateTrue = itemCount != null && itemCount.number >= selectItem.taskRule_.taskParameter1;
                GoToText_.text = "获取途径";
                break;
            case SocietyTaskType.Arena_Rank:
                ItemText_.text = string.Format ("当前名次：{0} 目标名次：{1}", GM.current.playerClub.rank, selectItem.taskRule_.taskParameter1);
                // The rank is compared with <=, so completion means the current rank value is at
                // most the target.
                isComplateTrue = GM.current.playerClub.rank <= selectItem.taskRule_.taskParameter1;
                break;
            case SocietyTaskType.PVE_Add:
            case SocietyTaskType.PVE_Goal:
            case SocietyTaskType.PVE_Win:
            case SocietyTaskType.Arena_Win:
            case SocietyTaskType.Card_Step:
            case SocietyTaskType.Card_Exp:
            case SocietyTaskType.Arena_Goal:
            case SocietyTaskType.Arena_Add:
                // These types show only the target, so isComplateTrue stays false and their
                // buttons depend only on the daily state.
                ItemText_.text = string.Format ("目标：{0}", selectItem.taskRule_.taskParameter1);
                break;
            case SocietyTaskType.PVE_S_Goal:
            case SocietyTaskType.PVE_Add_Goal:
                ItemText_.text = string.Format ("世巡赛关卡：{0} 目标：{1}", selectItem.taskRule_.taskParameter1, selectItem.taskRule_.taskParameter2);
                break;
            default:
                // Unlisted task types hide the progress text entirely.
                ItemText_.gameObject.SetActive (false);
                break;
        }

        // Buttons are active only while the task state is UnDisplayed; any other state hides all
        // four.
        if (selectItem.stask_.state == SocietyTaskState.UnDisplayed) {
            if (selectItem.taskSocietyDaily_ != null) { //每日任务
                // UnReceive shows accept. Receive shows go-to while incomplete, or complete once
                // isComplateTrue. Complete shows complete. Abandon is white for Receive or
                // Complete, otherwise black, and is hidden after Rewarded.
                AcceptButton_.gameObject.SetActive (selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.UnReceive);
                GoToButton_.gameObject.SetActive (selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.Receive && !isComplateTrue);
                ComplateButton_.gameObject.SetActive (selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.Complete || (selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.Receive && isComplateTrue));
                AbandonButton_.GetComponent<Image> ().color = selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.Receive || selectItem.taskSocietyDaily_.state == ClubSocietyTaskState.Complete ? Color.white : Color.black;
                AbandonButton_.gameObject.SetActive (selectItem.taskSocietyDaily_.state != ClubSocietyTaskState.Rewarded);
            } else { //历史任务
                // With no daily record, accept and abandon are shown, but abandon is black, so
                // AbandonClick rejects it.
                AcceptButton_.gameObject.SetActive (true);
                AbandonButton_.gameObject.SetActive (true);
                AbandonButton_.GetComponent<Image> ().color = Color.black;
                GoToButton_.gameObject.SetActive (false);
                ComplateButton_.gameObject.SetActive (false);
            }
        } else {
            AcceptButton_.gameObject.SetActive (false);
            AbandonButton_.gameObject.SetActive (false);
            GoToButton_.gameObject.SetActive (false);
            ComplateButton_.gameObject.SetActive (false);
        }

        // Depends only on the Completed state, separately from the buttons above.
        PostButton_.gameObject.SetActive (selectItem.stask_.state == SocietyTaskState.Completed);

        // Both reward lists are cleared and then get one RewardItem per group entry, so empty
        // arrays leave them empty.
        personRewardContentTrans_.CCRemoveAllChildren ();
        {
            var countA = selectItem.taskRule_.groupItems.Length;
            for (int i = 0; i < countA; i++) {
                CMM.current.ui.show<RewardItem> (personRewardContentTrans_).loadData (selectItem.taskRule_.groupItems[i], true);
            }
        }

        societyRewardContentTrans_.CCRemoveAllChildren ();
        {
            var countB = selectItem.taskRule_.societyGroupItems.Length;
            for (int i = 0; i < countB; i++) {
                CMM.current.ui.show<RewardItem> (societyRewardContentTrans_).loadData (selectItem.taskRule_.societyGroupItems[i], true);
            }
        }

    }

    /// <summary>
    /// 查看装备信息
    /// </summary>
    private void ArmorClick () {
        // Uses the type and id stored by the last Item task that was loaded.
        CMM.current.ui.show<CommonTip> ().loadData (itemType, itemId);
    }

    /// <summary>
    /// 接取任务
    /// </summary>
    void AcceptClick () {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // Blocks when held tasks reach the limit minus completions; for example, a limit of 5, 2
        // completed and 3 held gives 3 >= 3, which is refused.
        if (GM.current.playerClub.haveSocietyTaskNum >= (guildTaskBoard_.TaskLimit - GM.current.playerClub.completedCount)) {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("执行任务次数已用完!")), 1.5f);
            return;
        }
        StartCoroutine (OnAcceptClick ());
    }

    IEnumerator OnAcceptClick () {
        if (isExe2)
            yield break;
        isExe2 = true;
        if (selectGuildTaskItem_ != null) {
            // Only UnDisplayed tasks reach the server; other states show a message instead.
            if (selectGuildTaskItem_.stask_.state == SocietyTaskState.UnDisplayed) {
                var getOneSocietyTaskWrapper = new GetOneSocietyTaskWrapper ();
                getOneSocietyTaskWrapper.taskId = selectGuildTaskItem_.stask_.taskId;
                yield return StartCoroutine (getOneSocietyTaskWrapper.sync ());
                if (getOneSocietyTaskWrapper.hasServerError)
                {
                    isExe2 = false;
                    yield break;
                }
                // Memory is updated only after the error check, and this panel is not reloaded
                // here.
                getOneSocietyTaskWrapper.syncToMemory();
            } else {
                CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务已过期!")), 1.5f);
            }
        } else {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("未选中任何任务!")), 1.5f);
        }

        isExe2 = false;
    }

    /// <summary>
    /// 放弃任务
    /// </summary>
    void AbandonClick () {
        CMM.current.playSoundEffect ("Audio/hitButton");
        // Depends on loadData having set the color to white only for Receive or Complete daily
        // tasks.
        if (AbandonButton_.GetComponent<Image> ().color == Color.white) {
            StartCoroutine (OnAbandonClick ());
        } else {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务未接取!")), 1.5f);
        }
    }

    IEnumerator OnAbandonClick () {
        if (isExe1)
            yield break;
        isExe1 = true;
        if (selectGuildTaskItem_ != null) {
            // Uses the same UnDisplayed gate as accepting and completing.
            if (selectGuildTaskItem_.stask_.state == SocietyTaskState.UnDisplayed) {
                var giveupSocietyTaskWrapper = new GiveupSocietyTaskWrapper ();
                giveupSocietyTaskWrapper.taskId = selectGuildTaskItem_.stask_.taskId;
                yield return StartCoroutine (giveupSocietyTaskWrapper.sync ());
                if (giveupSocietyTaskWrapper.hasServerError)
                {
                    isExe1 = false;
                    yield break;
                }
                giveupSocietyTaskWrapper.syncToMemory();
            } else {
                CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务已完成!")), 1.5f);
            }
        } else {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("未选中任何任务!")), 1.5f);
        }

        isExe1 = false;
    }

    /// <summary>
    /// 跳转
    /// </summary>
    void GoToClick () {
        // Task types without a case do nothing.
        switch (selectGuildTaskItem_.taskRule_.taskType) {
            case SocietyTaskType.Item:
                // Opens the output board under this object's parent, hides its background image
                // and moves it last so it draws on top.
                var board = CMM.current.ui.show<ArmorOutputBoard> (transform.parent);
                board.GetComponent<Image> ().enabled = false;
                board.transform.SetAsLastSibling ();
                // Built from itemId alone as an Armor, whatever itemType is.
                var armor = CCEntityFactory.create<Armor> (itemId);
                // Tells the output board which guild board to return to.
                board.backBoard = this.guildTaskBoard_;
                board.loadData (armor);

                break;
            case SocietyTaskType.PVE_Add:
            case SocietyTaskType.PVE_Goal:
            case SocietyTaskType.PVE_Win:
            case SocietyTaskType.PVE_S_Goal:
            case SocietyTaskType.PVE_Add_Goal:
                Goto<EliteCarrerMatchBoard> ();
                break;
            case SocietyTaskType.Arena_Rank:
            case SocietyTaskType.Arena_Win:
            case SocietyTaskType.Arena_Goal:
            case SocietyTaskType.Arena_Add:
                Goto<ArenaMatchBBoard> ();
                break;
            case SocietyTaskType.Card_Step:
            case SocietyTaskType.Card_Exp:
                Goto<CardBagBoard> ();
                break;
        }
    }

    /// <summary>
    /// 页面跳转
    /// </summary>
    public void Goto<T> () where T : Component {
        // Shows the guild board's top line before opening the target board.
        if(guildTaskBoard_ != null) {
            guildTaskBoard_.showTopLine();
        }
        CMM.current.ui.show<T> ();

    }

    /// <summary>
    /// 完成任务
    /// </summary>
    void ComplateClick () {
        // Completion is allowed when local progress meets the target or the daily state is already
        // Complete.
        if (isComplateTrue || selectGuildTaskItem_.taskSocietyDaily_.state == ClubSocietyTaskState.Complete) {
            StartCoroutine (OnComplateClick ());
        } else {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务未完成!")), 1.5f);
        }

    }

    IEnumerator OnComplateClick () {
        if (isExe)
            yield break;
        isExe = true;
        if (selectGuildTaskItem_ != null) {
            if (selectGuildTaskItem_.stask_.state == SocietyTaskState.UnDisplayed) {
                var getRewardSocietyTaskWrapper = new GetRewardSocietyTaskWrapper ();
                getRewardSocietyTaskWrapper.taskId = selectGuildTaskItem_.stask_.taskId;
                yield return StartCoroutine (getRewardSocietyTaskWrapper.sync ());
                if (getRewardSocietyTaskWrapper.hasServerError) {
                    isExe = false;
                    yield break;
                }
                getRewardSocietyTaskWrapper.syncToMemory ();
                // Opens the reward confirmation with the server's item group and loads it in a
                // separate coroutine without waiting for it.
                var giftItemObtained = CMM.current.ui.show<RechargeGiftItemConfirm> ();
                StartCoroutine (giftItemObtained.onLoadData (getRewardSocietyTaskWrapper.itemGroupStr));

                // Refreshes the GuildInfoBoard found among the parents so that it reflects the
                // reward.
                var guildInfoBoard = this.transform.CCFindInParents<GuildInfoBoard> ();
                guildInfoBoard.RefreshAll ();
            } else {
                CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务已过期!")), 1.5f);
            }
        } else {
            CMM.current.ui.showSingletonMessage (string.Format (l.localize ("未选中任何任务!")), 1.5f);
        }
        isExe = false;
    }

    /// <summary>
    /// 提交材料
    /// </summary>
    void OnPostClick () {
        // Shows only a localized message; no request is sent.
        CMM.current.ui.showSingletonMessage (string.Format (l.localize ("这个任务已过期!")), 1.5f);
    }

}
