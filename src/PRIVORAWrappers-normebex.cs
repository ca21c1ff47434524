/*
 * Holds request wrappers for item handler routes and the bag screens that use them. Each wrapper
 * sets its route in its constructor. Callers fill the fields tagged PRIVORAAsyncRequest, run the
 * sync() coroutine, stop if hasServerError is set, and then call syncToMemory. After that they
 * read the fields tagged PRIVORAAsyncResponse. Some wrappers then invoke the player club's event
 * listeners so views bound to the club refresh. PRIVORAJerseyBoard and
 * PRIVORAOptionalBoxChoseConfirm follow this sync, error check and syncToMemory order, and
 * PRIVORAOptionalBoxChoseItem draws one selectable reward row for the confirm screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;
using System;
using DG.Tweening;
using LitJson;
public class PRIVORADecomposeUpGrageWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string upGrageItems;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORADecomposeUpGrageWrapper()
    {
        // The route is fixed per class, so every new instance of this wrapper targets the same
        // handler; only the tagged fields vary between requests.
        route = "game.itemHandler.dcomposeUpGrage";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Runs after the base sync so listeners see the updated state; the two lock-state and two
        // batch-release wrappers below skip this call.
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners ();
    }
}
public class PRIVORASoulStoneChangeWanNengWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int cardId;

    [PRIVORAAsyncRequest]
    public int number;

    public PRIVORASoulStoneChangeWanNengWrapper()
    {
        route = "game.itemHandler.soulStoneChangeWanNeng";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
public class PRIVORAChangeSoulStoneLockStateWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int cardId;

    [PRIVORAAsyncRequest]
    public int isLock;

    public PRIVORAChangeSoulStoneLockStateWrapper()
    {
        route = "game.itemHandler.changeSoulStoneLockState";
    }

    public override void syncToMemory()
    {
        // Only the base sync runs here; no club listeners are invoked, so any view showing lock
        // state has to refresh by its own means.
        base.syncToMemory();
    }
}
public class PRIVORABatchReleaseSoulStoneWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] cardIds;

    /// <summary>
    /// Sent as a second array next to cardIds; nothing here checks that the two arrays have the
    /// same length.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int[] number;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORABatchReleaseSoulStoneWrapper()
    {
        route = "game.itemHandler.batchReleaseSoulStone";
    }

    public override void syncToMemory()
    {
        // The returned itemGroup is left on the wrapper for the caller to read; this override adds
        // nothing to the base sync.
        base.syncToMemory();
    }
}
public class PRIVORAFetterCardToWanNengWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int cardId;

    [PRIVORAAsyncRequest]
    public int number;

    public PRIVORAFetterCardToWanNengWrapper()
    {
        route = "game.itemHandler.fetterCardToWanNeng";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
public class PRIVORAChangeFetterLockStateWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int cardId;

    [PRIVORAAsyncRequest]
    public int isLock;

    public PRIVORAChangeFetterLockStateWrapper()
    {
        route = "game.itemHandler.changeFetterLockState";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class PRIVORABatchReleaseFetterWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] cardIds;

    [PRIVORAAsyncRequest]
    public int[] number;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORABatchReleaseFetterWrapper()
    {
        route = "game.itemHandler.batchReleaseFetter";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
public class PRIVORAGetBoxInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int boxId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORAGetBoxInfoWrapper()
    {
        route = "game.itemHandler.getBoxInfo";
    }

    public override void syncToMemory()
    {
        // Like the batch-release wrappers, this does not notify club listeners; the caller reads
        // itemGroup from the wrapper.
        base.syncToMemory();
    }
}
public class PRIVORASelectItemWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int index;

    [PRIVORAAsyncRequest]
    public int boxId;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORASelectItemWrapper()
    {
        route = "game.itemHandler.selectItem";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // PRIVORAOptionalBoxChoseConfirm relies on this refresh before it shows the reward board
        // for the chosen item.
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
public class PRIVORAJerseyWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// A single jersey id that PRIVORAJerseyBoard reads after sync to build the PRIVORACardJersey
    /// it shows.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cloth;

    [PRIVORAAsyncResponse]
    public int[] cloths;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    [PRIVORAAsyncRequest]
    public int itemId;

    [PRIVORAAsyncRequest]
    public int goodsType;

    [PRIVORAAsyncRequest]
    public int number;

    public PRIVORAJerseyWrapper()
    {
        route = "game.itemHandler.usingConsumeItem";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // The club's whole cloths array is replaced only when the reply carries one; a null reply
        // leaves the existing list in place.
        if(cloths != null)
            DFCGM.current.PRIVORAPlayerClub.cloths = cloths;
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}

/// <summary>
/// Start reads itemId_ before its first yield, so loadData has to be called before Start runs, for
/// example in the same frame the board is shown.
/// </summary>
public class PRIVORAJerseyBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image image_;
    [SerializeField]
    protected Text text_;

    private int itemId_;

    private float fadeMin = 0;
    private float fadeMax = 1;
    private float duration = 1f;

    IEnumerator Start()
    {
        // The image stays hidden until the server reply resolves which jersey to show, so a failed
        // request never shows a stale sprite.
        image_.gameObject.SetActive(false);

        PRIVORAJerseyWrapper wrapper = new PRIVORAJerseyWrapper();
        // The same fixed goodsType is sent with every request from this board; only itemId
        // changes.
        wrapper.goodsType = 14;
        wrapper.itemId = itemId_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            // On a server error the board stays up with the image hidden and the text unchanged;
            // nothing closes it here.
            yield break;
        }

        wrapper.syncToMemory();
        PRIVORACardJersey cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(wrapper.cloth);
        image_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
        text_.text = cardJersey.name;
        image_.gameObject.SetActive(true);
        // With duration 1, the first step fades to alpha 0 in 1*0 = 0 seconds, and the second
        // fades back to alpha 1 over 1*0.6 = 0.6 seconds.
        image_.transform.runAction(new CCSequence(new CCFadeAllTo(fadeMin, duration * 0f), new CCFadeAllTo(fadeMax, duration * 0.6f)));
        // The text runs the same instant-hide then 0.6 second fade-in as the image, so both appear
        // together.
        text_.transform.runAction(new CCSequence(new CCFadeAllTo(fadeMin, duration * 0f), new CCFadeAllTo(fadeMax, duration * 0.6f)));
    }

    public void loadData(PRIVORAConsumeItem item)
    {
        // Only the id is kept; the server request that uses it happens later in Start.
        itemId_ = item.id;
    }
}

public class PRIVORALoadServerDataBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button button_;

    void Start()
    {
        // The listener is attached in Start, so the close button does nothing until the board has
        // run its first frame.
        button_.onClick.AddListener(Click);
    }

    /// <summary>
    /// A code of 0 shows whatever message privoraMessageByCode gives for 0.
    /// </summary>
    public void setCode(int code = 0)
    {
        text_.text = KOFStatusCode.privoraMessageByCode(code);
    }

    public void showButton()
    {
        // setCode never shows the button; callers that want the board to be closable must also
        // call this.
        button_.gameObject.SetActive(true);
    }

    protected void Click()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}

public class PRIVORAOptionalBoxChoseConfirm : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Text attributeText_;

    [SerializeField]
    protected Text countText_;

    [SerializeField]
    protected Button btnUse_;

    [SerializeField]
    protected Button btnClose_;

    private PRIVORAOptionalBoxChoseItem optionalBoxChoseItem; //选中的实体

    private PRIVORAItemGroupItem[] groupItems_;

    /// <summary>
    /// Sent to the server with the chosen index; it is filled from the second loadData argument.
    /// </summary>
    private int boxId;

    /// <summary>
    /// Position of the highlighted row in the groupItems array; loadData resets it to 0 and each
    /// row click overwrites it.
    /// </summary>
    private int index_;

    void Start()
    {
        btnUse_.onClick.AddListener(useButton_Click);
        btnClose_.onClick.AddListener(closeClick);
    }

    void useButton_Click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEUseClick());
    }

    /// <summary>
    /// The second argument is stored as boxId, not as a row position; row positions come from the
    /// loop counter i.
    /// </summary>
    public void loadData(PRIVORAItemGroupItem[] groupItems, int index)
    {
        boxId = index;
        // Old rows are removed first, so calling loadData again rebuilds the list instead of
        // appending to it.
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        for (int i = 0; i < groupItems.Length; i++)
        {
            var item = groupItems[i];
            var optionalBoxChoseItem = CMM.current.ui.show<PRIVORAOptionalBoxChoseItem>("Prefabs/UI/Bag/", contentTrans_);
            optionalBoxChoseItem.loadData(item, i);
            if (i == 0)
            {
                // The first row starts selected: with three items, row 0 is highlighted and index_
                // is 0 until the player clicks another row.
                this.optionalBoxChoseItem = optionalBoxChoseItem;
                this.optionalBoxChoseItem.rush(true);
                index_ = i;
            }
        }
        optionalBoxChoseItem.rush(true);
    }

    /// <summary>
    /// Rows call this on click. It relies on loadData having already set a selected row, whose
    /// marker it clears before highlighting the new one.
    /// </summary>
    public void loadDate(PRIVORAOptionalBoxChoseItem item,int index)
    {
        optionalBoxChoseItem.rush(false);
        optionalBoxChoseItem = item;
        optionalBoxChoseItem.rush(true);
        index_ = index;
    }

    //关闭按钮
    private void closeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    IEnumerator IEUseClick()
    {

        PRIVORASelectItemWrapper wrapper = new PRIVORASelectItemWrapper();
        // index_ and boxId together tell the server which entry of which box was picked.
        wrapper.index = index_;
        wrapper.boxId = boxId;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // The reward board is opened only after syncToMemory, so club listeners have already run
        // when it appears.
        PRIVORACommonConfirmBoard commonConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        commonConfirmBoard.setIsPlay(false);
        // loadData is started as a coroutine on the reward board itself, so it keeps running after
        // this confirm screen is destroyed on the next line.
        commonConfirmBoard.StartCoroutine(commonConfirmBoard.loadData(wrapper.itemGroup));
        // Destroying this object also ends this coroutine, so this has to stay the last step.
        UnityEngine.Object.DestroyImmediate(transform.gameObject);
    }
}

public class PRIVORAOptionalBoxChoseItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject select_;

    [SerializeField]
    protected Image avatar_;

    [SerializeField]
    protected Image qualityAvatar_;        //品质

    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    protected Text numText_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    protected Button itemButton_;

    [SerializeField]
    protected Image propCardImage_; //道具球员头像

    private PRIVORAOptionalBoxChoseConfirm OptionalBoxChoseConfirm;

    /// <summary>
    /// Set by loadData and handed back to the confirm screen on click, so it must match this row's
    /// position in the array given to the confirm screen.
    /// </summary>
    private int index_;

    void Start()
    {
        itemButton_.onClick.AddListener(click);
        // The row finds its confirm screen through the parent chain, so it must be created under
        // contentTrans_ of a PRIVORAOptionalBoxChoseConfirm or click will throw.
        OptionalBoxChoseConfirm = GetComponentInParent<PRIVORAOptionalBoxChoseConfirm>();
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        OptionalBoxChoseConfirm.loadDate(this, index_);
    }

    public void rush(bool isShow)
    {
        // Only the selection marker is toggled; the confirm screen keeps track of which single row
        // is marked.
        select_.SetActive(isShow);
    }

    public void loadData(PRIVORAItemGroupItem itemGroupItem, int index)
    {
        // A null entry returns before index_ or any widget is set, so the row keeps its prefab
        // look and index 0.
        if (itemGroupItem == null)
        {
            return;
        }
        index_ = index;
        numText_.text = itemGroupItem.number.ToString();
        // Every row starts unselected; the confirm screen then highlights row 0.
        select_.SetActive(false);
        var type = itemGroupItem.type;
        if (type == PRIVORAClassType.Card)
        {
            // The card is found by a linear search over every card from the source, matched by id.
            PRIVORACard card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == itemGroupItem.id);
            avatar_.sprite = CMM.current.ui.createSprite(type, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
            nameText_.text = card.name;

            // The quality frame for cards comes from getCardFIFAAbility rather than a stored
            // quality id.
            int quanlityId = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, quanlityId);
            qualityAvatar_.gameObject.SetActive(true);
        }
        else if (type == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            //这种类型的是头像边框还是需要单独处理，当道具头像的品质颜色
            var item = PRIVORAEntityFactory.create(type, itemGroupItem.id) as PRIVORAItem;
            avatar_.sprite = CMM.current.ui.createSprite(type, item.resId);
            nameText_.text = item.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            qualityAvatar_.gameObject.SetActive(true);
        }
        else if (type == PRIVORAClassType.ClubExp || type == PRIVORAClassType.Money || type == PRIVORAClassType.Diamond || type == PRIVORAClassType.TacticsMoney
            || type == PRIVORAClassType.QualifyScore || type == PRIVORAClassType.DoubleScore || type == PRIVORAClassType.Energy || type == PRIVORAClassType.PopularityNumbers
            || type == PRIVORAClassType.LeagueCount || type == PRIVORAClassType.HonorCup || type == PRIVORAClassType.SocietyCount || type == PRIVORAClassType.ExpeditionMoney || type == PRIVORAClassType.GoldenAwardsCount)
        {
            // Currency-like types have no per-id art, so the avatar comes from the type alone and
            // the quality frame is always sprite 1.
            avatar_.sprite = CMM.current.ui.createSprite(type);
            // Currency-like types look up their display name by the enum value itself, so each
            // listed type needs a PRIVORAItemType row with that id.
            var item = PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => a.id == (int)type);
            nameText_.text = item.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
        }
        else if (type == PRIVORAClassType.PRIVORAArmor || type == PRIVORAClassType.PRIVORAArmorDebris
                || type == PRIVORAClassType.PRIVORACardSoulStone || type == PRIVORAClassType.PRIVORAConsumeItem || type == PRIVORAClassType.PRIVORAConsumeItemDebris
                || type == PRIVORAClassType.PRIVORADesignScroll || type == PRIVORAClassType.PRIVORADesignScrollDebris || type == PRIVORAClassType.PRIVORAFreeArmorDebris
                || type == PRIVORAClassType.FreeArmorMaterial || type == PRIVORAClassType.PRIVORACoreGameProp || type == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {

            // All of these types are read as PRIVORAItem, so they share resId, name and qualityId;
            // only the debris backdrop and special props vary.
            var item = PRIVORAEntityFactory.create(type, itemGroupItem.id) as PRIVORAItem;
            avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            nameText_.text = item.name;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            avatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            //碎片底色
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            // Only the five debris-style types show the debris backdrop; whole items such as
            // PRIVORAArmor or PRIVORAConsumeItem hide it.
            if (type == PRIVORAClassType.PRIVORAArmorDebris || type == PRIVORAClassType.PRIVORACardSoulStone || type == PRIVORAClassType.PRIVORAConsumeItemDebris
                || type == PRIVORAClassType.PRIVORADesignScrollDebris || type == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }

            //碎片装备这里没有品质取值  
            if (type == PRIVORAClassType.PRIVORAConsumeItem && itemGroupItem.id < 8000 && itemGroupItem.id > 7000) // 7 开头
            {
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            }

            if (type == PRIVORAClassType.PRIVORACoreGameProp)
            {
                // Casting through object lets an item returned as PRIVORAItem be read as
                // PRIVORACoreGameProp; it throws if create returns another type.
                var prop = (PRIVORACoreGameProp)(object)item;
                // When goodsType is 10, the avatar is replaced with the portrait of the card named
                // by transferCard, and the card-portrait overlay is switched on.
                if (prop.goodsType == 10)
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(prop.transferCard);
                    avatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                    propCardImage_.gameObject.SetActive(true);
                }
            }
        }
        else if (type == PRIVORAClassType.Badge)
        {
            var clubTeamLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            // The sprite category comes from the logo's own resType cast to PRIVORAClassType, not
            // from Badge; nameText_ is not set, so it keeps the prefab text.
            avatar_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubTeamLogo.resType, clubTeamLogo.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, clubTeamLogo.qualityId);
        }
        else if (type == PRIVORAClassType.Jersey)
        {
            // Jerseys use the same factory and sprite lookup as PRIVORAJerseyBoard, keyed by the
            // group item id.
            var cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            avatar_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
            nameText_.text = cardJersey.name;
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardJersey.qualityId);
        }
        else
        {
            // Any other type only gets a sprite by type; name, quality frame and backdrop keep
            // whatever the prefab had.
            avatar_.sprite = CMM.current.ui.createSprite(type);
        }
    }
}
