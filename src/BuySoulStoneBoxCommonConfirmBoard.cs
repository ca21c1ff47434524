/*
 * Shows the reward items from a purchase or draw as accessory entries, and closes on confirm. On
 * confirm it may first show newly signed player cards, load the community scene, or refresh a
 * turntable board. loadData builds one entry per group item and can highlight a single best item,
 * while specialLoadData builds its entries one after another. loadFlagOfNeedLoadScene and
 * SetTurntable set state beforehand that decides which path OnConfirm takes. Confirm clicks that
 * come within 0.5 seconds of the last accepted one are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石购买球员卡碎片结果展示面板
/// </summary>
public class BuySoulStoneBoxCommonConfirmBoard : CCMaskBehaviour
{

    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;
    [SerializeField]
    protected Text releaseDoubleText_;

    protected ItemGroup itemGroup_;
    /// <summary>
    /// When true, OnConfirm shows the loading board and switches to the Community scene instead of
    /// simply closing.
    /// </summary>
    private bool flagOfNeedLoadScene_ = false;
    /// <summary>
    /// Time.time of the last accepted confirm click, used by the 0.5 second debounce in
    /// confirmClick.
    /// </summary>
    private float tempTime_ = 0.0f;
    private TurntableBoard turntableBoard_;
    /// <summary>
    /// Set only by SetTurntable; when true, OnConfirm skips the card presentation and calls
    /// turntableBoard_.OnUpdata instead.
    /// </summary>
    private bool isturntable = false;
    string audio_ = "Audio/commonAward";
    // Unity method

    void Awake()
    {
        // The release text is optional in the prefab and stays hidden until showReleaseDoubleInfo
        // fills it.
        if (releaseDoubleText_ != null)
        {
            releaseDoubleText_.gameObject.SetActive(false);
        }
        confirmButton_.onClick.AddListener(confirmClick);
    }

    public virtual void Start()
    {
        CMM.current.playSoundEffect(audio_);
    }

    /// <summary>
    /// Clears old entries, then spawns one accessory per group item and starts its load without
    /// waiting. With bastItem given, setBastFx is true only where id, type and number all match:
    /// for best item id 5, Card, number 1, an item id 5, Card, number 2 gets false.
    /// </summary>
    public virtual IEnumerator loadData(ItemGroup itemGroup, ItemGroupItem bastItem = null)
    {

        itemGroup_ = itemGroup;
        UIExtend.CCRemoveAllChildren(accessoryContentTrans_);

        for (int i = 0, count = itemGroup.groupItems.Length; i < count; i++)
        {
            ItemGroupItem groupItem = itemGroup.groupItems[i];
            var dci = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmAccessory>(accessoryContentTrans_);
            StartCoroutine(dci.loadData(groupItem));
            if (bastItem != null)
            {
                dci.setBastFx(itemGroup.groupItems[i].id == bastItem.id &&
                    itemGroup.groupItems[i].type == bastItem.type &&
                    itemGroup.groupItems[i].number == bastItem.number);
            }
        }
        // A caller that yields on this coroutine resumes only after the end of the current frame.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Unlike loadData, waits for each entry's load before creating the next, and leaves itemGroup_
    /// untouched, so OnConfirm's card step depends on an earlier loadData call.
    /// </summary>
    public IEnumerator specialLoadData(ItemGroupItem[] groupItems)
    {
        UIExtend.CCRemoveAllChildren(accessoryContentTrans_);

        for (int i = 0, count = groupItems.Length; i < count; i++)
        {
            ItemGroupItem groupItem = groupItems[i];
            var dci = CMM.current.ui.show<SpecialConfirmAccessory>(accessoryContentTrans_);
            yield return StartCoroutine(dci.loadData(groupItem));
        }
    }

    public void loadFlagOfNeedLoadScene(bool loadScene)
    {
        flagOfNeedLoadScene_ = loadScene;
    }

    protected void confirmClick()
    {
        // Example: with a click accepted at 10.0 s, a click at 10.3 s is dropped and one at 10.6 s
        // is accepted.
        if (Time.time - tempTime_ < 0.5f)
        {
            return;
        }

        tempTime_ = Time.time;

        StartCoroutine(OnConfirm());
    }

    protected virtual IEnumerator OnConfirm()
    {
        if (itemGroup_ != null && !isturntable)
        {
            // 同循环卡牌只加一次
            var list = new List<Card>();
            for (int i = 0, count = itemGroup_.groupItems.Length; i < count; i++)
            {
                ItemGroupItem groupItem = itemGroup_.groupItems[i];
                if (groupItem.type == ClassType.Card)
                {
                    var card_ = CCEntityFactory.create<Card>(groupItem.id);
                    // Contains compares with Card's Equals, so what counts as a repeat depends on
                    // that type.
                    if (!list.Contains(card_))
                    {
                        list.Add(card_);
                    }
                }
            }
            var cards_ = list.ToArray();
            if (cards_.Length > 0)
            {
                CMM.current.ui.show<SignNewBallerBoard>().loadData(cards_);
            }
            UIExtend.CCClose(transform);
        }
        yield return new WaitForEndOfFrame();

        // After one frame, either shows the loading board for 0.7 s, resets the lineup and loads
        // Community, or refreshes the turntable and closes.
        if (flagOfNeedLoadScene_)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            GM.current.playerClub.resetCardLineup();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            if (isturntable && turntableBoard_ != null)
            {
                turntableBoard_.OnUpdata();
            }
            UIExtend.CCClose(transform);
        }

    }

    /// <summary>
    /// Start plays audio_, so the new clip is heard only if this is called before Start runs.
    /// </summary>
    public void SetTurntable(TurntableBoard borad_, string audio)
    {
        isturntable = true;
        turntableBoard_ = borad_;
        this.audio_ = audio;
    }


    /// <summary>
    /// Fills the localized template with count and reveals the text; nothing happens when the text
    /// is absent.
    /// </summary>
    public void showReleaseDoubleInfo(int count)
    {
        if (releaseDoubleText_ != null)
        {
            releaseDoubleText_.text =string.Format( l.localize("解约球员获得{0}个万能碎片 暴击X2"),count);
            releaseDoubleText_.gameObject.SetActive(true);
        }
    }
}
