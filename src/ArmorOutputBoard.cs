/*
 * Shows how an item is composed from a tree of parts, or where it drops when it has no recipe.
 * loadData takes the item's ItemComTree, builds one marker per level in comQueue_, and shows
 * ItemCompose when the node has children or ItemOutputs when it is a leaf. setComQueue walks from
 * a chosen node up through its parents, shows a marker for each node on that chain, and stores the
 * direct parent so the back button can climb one level; at the root, back slides the panel out and
 * closes it. ItemCompose checks materials and money, sends the composite request in a coroutine
 * guarded by isExe, then animates the material icons into the target. After a non-root
 * composition, ItemCompose sends backClick to the owning board. ItemOutCome and ItemOutputs list
 * up to three drop stages and, for card soul stones, the owned and needed stone counts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装备产新界面
/// </summary>
public class ArmorOutputBoard : CCMaskBehaviour
{
	/// 遮罩
	[SerializeField] private RectTransform maskTrans_;
    // back btn
    [SerializeField] Button backBtn_;
    // close
    [SerializeField] Button closeBtn_;
    // back board
	[HideInInspector]
    public IBackBoard backBoard;
    // com queue
    [SerializeField] RectTransform comQueue_;
    // item name
    [SerializeField] Text itemName_;
    // item compose
    [SerializeField] ItemCompose itemCompose_;
    // item output
    [SerializeField] ItemOutputs itemOutputs_;
    // parent
    ItemComTree currentParent_;

    // start
    void Start()
    {
    	{
    		backBtn_.onClick.AddListener(backClick);
    	}
    	{
    		closeBtn_.onClick.AddListener(closeClick);
    	}
    }
    /// <summary>
    /// 装备产出板
    /// </summary>
    public void loadData(Item item)
    {
        // The marker row is built before the root board is shown, because setComQueue indexes the
        // cloned markers by level and initComQueue is what creates them.
        var comTree = item.getComTree();
        initComQueue(comTree);
        setDisplayBoard(comTree);
    }

    /// 显示遮罩
    public void showMask()
    {
		if (maskTrans_ != null) {
			maskTrans_.gameObject.SetActive(true);
		}
	}
    // 设置显示板
    void setDisplayBoard(ItemComTree ct)
    {
	    // A node with children is made from them, so the compose board shows; a leaf has no
	    // recipe, so the outputs board shows where the item drops instead. One board is activated
	    // and the other hidden in each branch.
	    if (ct.children != null)
	    {
	        if (!itemCompose_.gameObject.activeSelf)
	        {
	            itemCompose_.gameObject.SetActive(true);
	        }
	        if (itemOutputs_.gameObject.activeSelf)
	        {
	            itemOutputs_.gameObject.SetActive(false);
	        }
		    itemCompose_.loadData(ct);
		    // Running actions are stopped before alpha is reset to 0, so a fade still running from
		    // an earlier selection cannot override the new fade-in.
		    itemCompose_.transform.stopAllAction();
		    itemCompose_.transform.CCSetAllAlpha(0);
	        itemCompose_.transform.runAction(new CCFadeAllTo(1, 0.1f));
	    }
	    else
	    {
	        if (!itemOutputs_.gameObject.activeSelf)
	        {
	            itemOutputs_.gameObject.SetActive(true);
	        }
	        if (itemCompose_.gameObject.activeSelf)
	        {
	            itemCompose_.gameObject.SetActive(false);
	        }
	        itemOutputs_.loadData(ct.getItem());
		    itemOutputs_.transform.stopAllAction();
		    itemOutputs_.transform.CCSetAllAlpha(0);
		    itemOutputs_.transform.runAction(new CCFadeAllTo(1, 0.1f));
	    }
    }
    /// <summary>
    /// 选择当前进度
    /// </summary>
    public void setComQueue(ItemComTree ct)
    {
        // Every marker is hidden first, so only the chain from ct up to the root shows; markers
        // for levels deeper than ct stay hidden.
        for (int i = 0; i < comQueue_.childCount; i++)
        {
            comQueue_.GetChild(i).gameObject.SetActive(false);;
        }
        var currentNode = ct;
        var index = 0;
        while (currentNode != null)
        {
            // The marker is found by the node's level, so comQueue_ must hold at least levelCount
            // children, which initComQueue supplies.
            var go = comQueue_.GetChild(currentNode.level).GetAnyComponent<ArmorComDisplayItem>();
            go.gameObject.SetActive(true);
            go.loadData(currentNode);
            go.setNext();
            // Only the node passed in is marked selected; its ancestors are shown but not
            // selected.
            if (ct == currentNode)
            {
	            {
		            go.setSelect();// 选择目标进度
	            }
            }
            currentNode = currentNode.parent;
            ++index;
            // After the first step currentNode is ct.parent, so currentParent_ ends up holding
            // ct's direct parent, or null when ct is the root. Example: for a chain ct → p → root,
            // three markers show and currentParent_ becomes p.
            if (index == 1) // 当前节点的 parent
            {
                this.currentParent_ = currentNode;
            }
        }
        // 上面是设置棋子，下面设置显示板
        setDisplayBoard(ct);
    }
	void initComQueue(ItemComTree ct)
	{
        // The first ArmorComDisplayItem under comQueue_ is the template and holds the root; the
        // levelCount - 1 clones serve the deeper levels and are parented without keeping world
        // position so the layout places them.
        var ac = comQueue_.GetComponentInChildren<ArmorComDisplayItem>();
	    ac.loadData(ct);
	    for (int i = 1; i < ct.levelCount; i++)
	    {
	        var go = Object.Instantiate(ac.gameObject);
			go.transform.SetParent(comQueue_, false);
	        // setComQueue later activates the clones that lie on the selected chain.
	        go.SetActive(false); // 先取消激活，只显示第一个
	    }
	    ac.setSelect();// 设置选择项目
	}

    // click back btn
    void backClick()
    {
	    // Without a backBoard, back does the same as close.
	    if(backBoard == null) {
		    closeClick();
		    return;
	    }
        // Inside a sub-recipe, back steps to the parent node instead of leaving the panel.
        if (currentParent_ != null)
        {
            setComQueue(currentParent_);
            return;
        }
	     // At the root the panel moves left by 60% of its width and closes when the move ends; for
	     // a width of 1000 that is 600 units. backBoard.back() is called right away and does not
	     // wait for the move.
	     transform.runActions(
        	new CCMoveByAP((this.transform as RectTransform).sizeDelta.x * 0.6f * Vector2.left, 0.15f),
        	new CCCallFunc(() => {
        		UIExtend.CCClose(transform, true);
        	}));
	    if (backBoard != null) {
	    	backBoard.back();
	    }
    }

    // close click
    void closeClick()
    {
    	// If a backBoard is set and is not the GuildTaskBoard ancestor, the parent transform is
    	// closed instead of this panel. Otherwise a BallerInfoBoard ancestor, if there is one, is
    	// reloaded before this panel closes.
    	var gtb = GetComponentInParent<GuildTaskBoard>();
    	if (this.backBoard != null && this.backBoard != gtb) {
    		UIExtend.CCClose(base.transform.parent, true);
    		return;
    	}
        var obb = UIExtend.CCFindInParents<BallerInfoBoard>(this.transform);
        if (obb != null)
        {
            obb.reload();
        }
        UIExtend.CCClose(base.transform, true);
    }
}

/// <summary>
/// 物品合成板
/// </summary>
public class ItemCompose : MonoBehaviour
{
    // target
    [SerializeField] private ArmorDebrisDisplayItem target_;
    // left
    [SerializeField] private ArmorDebrisDisplayItem left_;
    // center
    [SerializeField] private ArmorDebrisDisplayItem center_;
    // right
    [SerializeField] private ArmorDebrisDisplayItem right_;
    // horiLine
    [SerializeField] private Transform horiLine_;
    // price
    [SerializeField] private Text price_;
    // composite button
    [SerializeField] private Button comButton_;
    // composite button text
    [SerializeField] private Text comText_;
	/// <summary>
	/// Holds temporary copies of material icons while they fly to the target.
	/// </summary>
	[SerializeField] protected RectTransform animationImages_;

    // items combination tree
    private ItemComTree ct_ = null;
    private int composeAllNeedMoney;
    private List<ItemComTree> composeList = null;
    /// <summary>
    /// Blocks repeated clicks. click sets it, and a failed material check, each early exit of
    /// composite, the point after the server result is applied, and OnDisable all clear it.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// Keeps the last composite coroutine so IeClick can stop it before starting another.
    /// </summary>
    private IEnumerator compositeIEnumerator;
    // start
    void Start()
    {
        comButton_.onClick.AddListener(click);
    }
    // Coroutines stop when the panel is deactivated, so the running flag is cleared here.
    void OnDisable()
    {
        isExe = false;
    }
	public void loadData (ItemComTree ct)
	{
        ct_ = ct;
        // Handles one to three children; any other count leaves the slots as they were.
        var its = ct.children;
        target_.loadData(ct);

        // One child sits alone in the centre slot with no horizontal line; two use left and right;
        // three fill left, centre and right in order.
        if (its.Length == 1)
        {
            horiLine_.gameObject.SetActive(false);
            left_.gameObject.SetActive(false);
            right_.gameObject.SetActive(false);
            center_.gameObject.SetActive(true);
            center_.loadData(its[0]);
        }
        else if (its.Length == 2)
        {
            horiLine_.gameObject.SetActive(true);
            left_.gameObject.SetActive(true);
            right_.gameObject.SetActive(true);
            center_.gameObject.SetActive(false);
            left_.loadData(its[0]);
            right_.loadData(its[1]);
        }
        else if (its.Length == 3)
        {
            horiLine_.gameObject.SetActive(true);
            left_.gameObject.SetActive(true);
            right_.gameObject.SetActive(true);
            center_.gameObject.SetActive(true);
            left_.loadData(its[0]);
            center_.loadData(its[1]);
            right_.loadData(its[2]);
        }
        // 设置价格
        price_.text = ct.costMoney.ToString();
	}

    // 点击事件
    void click()
    {
	    if (isExe) { return; }
	    isExe = true;
        // Materials are checked locally before any request, and the compose sound plays as soon as
        // the coroutine starts.
        if (ct_.canBeComposed())
        { // 如果可以被合成
	        StartCoroutine(IeClick());
	        CMM.current.playSoundEffect("Audio/itemCompose");
        }
        else
        {// 材料不足
            CMM.current.ui.showSingletonMessage(l.localize("材料不足, 请再收集一些吧"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
			isExe = false;
        }
    }
    // ie click
    IEnumerator IeClick()
    {// 先停止上次合成的协程
        // Because isExe clears before the fly-in animation, a click can arrive while the last
        // coroutine still runs. That coroutine is stopped and every Image under animationImages_
        // is destroyed, so copies left mid-flight do not linger.
        if (compositeIEnumerator != null) {
        	StopCoroutine(this.compositeIEnumerator);// 防止上次合成的协程未结束
        	var imgs = this.animationImages_.GetComponentsInChildren<Image>();// 销毁拷贝品
        	for (int i = 0, li = imgs.Length; i < li; ++i) {
        		Object.Destroy (imgs[i].gameObject);
        	}
        }
        this.compositeIEnumerator = this.composite ();
        yield return StartCoroutine(this.compositeIEnumerator);
    }
    // 执行合成
    IEnumerator composite()
    {
        // Money is checked before the request. At club level 12 or above, the CurrencyNotEnough
        // dialog opens for Money; below that only a message shows. Example: with costMoney 500 and
        // 300 money, level 12 gets the dialog and level 11 the message.
        if (this.ct_.costMoney > GM.current.playerClub.money)
        {// 如果不够钱
            if (GM.current.playerClub.level >= 12)
            {
	            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, string.Format(l.localize("金币不足(需要{0}金币)，使用点金手？"), this.ct_.costMoney));
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("金币不足(需要{0}金币), 无法合成！"), this.ct_.costMoney), 1.5f);
            }
            CMM.current.playSoundEffect("Audio/waringEffect");
	        this.isExe = false;
            yield break;
        }

        var comArmorWrapper = new CompositeArmorWrapper();
        comArmorWrapper.itemId = this.ct_.itemId;
        // The request type follows the materials: if the first child is ArmorDebris or
        // DesignScrollDebris, that type is sent, otherwise the target's own type. children[0]
        // expects a non-empty children array.
        var childrenType = this.ct_.children[0].itemType;
        var cpType = this.ct_.itemType;
        if (childrenType == ClassType.ArmorDebris || childrenType == ClassType.DesignScrollDebris)
        {
            cpType = childrenType;
        }
        comArmorWrapper.itemType = cpType;
        // Waits for the server round trip; on a server error nothing is applied locally and the
        // page is not reloaded.
        yield return StartCoroutine(comArmorWrapper.sync());
        if (comArmorWrapper.hasServerError)
        {
	        this.isExe = false;
            yield break;
        }

        // 同步到本地
        comArmorWrapper.syncToMemory();

        // 创建动画
        this.loadData(this.ct_);// 刷新页面
	    // The page is reloaded with the synced data before the animation, so the new counts show;
	    // isExe clears here, so the animation does not block new clicks.
	    this.isExe = false;
        // Only the slots active after the reload get a flying copy, taken in left, centre, right
        // order.
        var objs = new List<ArmorDebrisDisplayItem>() { this.left_, this.center_, this.right_ };
        var toPoint = (this.target_.transform as RectTransform).anchoredPosition;
        var cloneImages = new List<GameObject>();
        foreach (var com in objs)
        {
            if (com.gameObject.activeSelf)
            {
                var img = com.getAvatar();
                var cloneImg = GameObject.Instantiate(img.gameObject);
                var cloneImgTrans = cloneImg.transform as RectTransform;
                // Centre anchors and an explicit size keep each copy the size of its source icon
                // after reparenting; the world position is set after reparenting so the copy
                // starts over its slot.
                cloneImgTrans.anchorMin = Vector2.one * 0.5f;
                cloneImgTrans.anchorMax = Vector2.one * 0.5f;
                cloneImgTrans.sizeDelta = new Vector2(img.rectTransform.rect.width, img.rectTransform.rect.height);
                cloneImg.transform.SetParent(animationImages_.transform, false);
                cloneImgTrans.position = com.transform.position;
                cloneImages.Add(cloneImg);
                // Each copy moves toward the target's anchored position and scales to 1.1 at the
                // same time, and destroys itself through the callback.
                cloneImgTrans.runAction(new CCSpawn(
                    new CCMoveToAP(toPoint, 0.2f),
                    new CCScaleCurrentTo(1.1f, 0.2f),
                    new CCCallFunc(()=> {
                        Object.Destroy(cloneImg); 
                    }
                )
                ));
            }
        }
        // The 0.22-second wait outlasts the 0.2-second flight; any copy still present is destroyed
        // here as well.
        yield return new WaitForSeconds(0.22f);
        foreach (var ci in cloneImages)
        {
            Object.Destroy(ci);
        }

        // 合成成功的动画
        CMM.current.ui.show<ArmorComFX>(this.target_.transform);
        // After the success effect and 0.8 seconds, a non-root node sends backClick to the owning
        // ArmorOutputBoard by message, since that method is private, so the view climbs to the
        // parent recipe.
        yield return new WaitForSeconds(0.8f);
        if (this.ct_.parent != null)
        {// 返回到之前的页面
            var obq = UIExtend.CCFindInParents<ArmorOutputBoard>(this);
            obq.SendMessage("backClick");
        }
    }
}

/// <summary>
/// One drop-source entry: it shows a stage's badge and names, and on click opens the matching match
/// board at that stage.
/// </summary>
public class ItemOutCome : MonoBehaviour
{
    // mage
    [SerializeField] private Image avatar_;
    // big name
    [SerializeField] private Text bigName_;
    // small name
    [SerializeField] private Text smallName_;
    // not open
    [SerializeField] private RectTransform notOpenTrans_;

    private OutCome oc_;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(click);
    }

    public void loadData(OutCome oc)
    {
        oc_ = oc;
        // avatar
        avatar_.sprite = CMM.current.ui.createSprite<ClubAvatar>(oc_.careerSmall.badgeId);
        // 小名
        smallName_.text = oc_.careerSmall.name;
        // Elite stages add a tag in translucent red to the big name and are checked against elite
        // unlock; other stages use the normal unlock check. click later reads the lock overlay's
        // active state.
        if (oc.levelType == OutComeType.HardCareerSmall)
        {
            bigName_.text = string.Format("{0}  <color={1}>精英</color>", oc_.careerSmall.careerBig.name, "#ff000099");
            // 是否开启
            notOpenTrans_.gameObject.SetActive(!GM.current.playerClub.isEliteCareerOpen(oc_.careerSmallId));
        }
        else
        {
            bigName_.text = oc_.careerSmall.careerBig.name;
            // 是否开启
            notOpenTrans_.gameObject.SetActive(!GM.current.playerClub.isCareerOpen(oc_.careerSmallId));
        }
    }

    // click
    void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The lock overlay set in loadData decides whether the stage can be opened.
        if (notOpenTrans_.gameObject.activeSelf)
        {// 未开启
            CMM.current.ui.showSingletonMessage(l.localize("副本尚未开启"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // Inside a GuildTaskBoard, its top line is shown before the match board opens.
        var gtb = GetComponentInParent<GuildTaskBoard>();
        if (gtb != null) { gtb.showTopLine(); }

        if (oc_.levelType == OutComeType.HardCareerSmall)
        {
            var board = CMM.current.ui.show<EliteCarrerMatchBoard>();
            board.jumpTo(oc_.careerSmall);
            GM.current.resetLastShowBoard();
        }
        else
        {
            var board = CMM.current.ui.show<CareerMatchBoard>();
            board.jumpTo(oc_.careerSmall);
            GM.current.resetLastShowBoard();
        }
    }
}

/// <summary>
/// 装备产出物品的板
/// </summary>
public class ItemOutputs : MonoBehaviour
{
    // current armor
    [SerializeField] ArmorDebrisDisplayItem currentArmorDisplayItem_;
    // outcomes
    [SerializeField] RectTransform outcomes_;
    /// <summary>
    /// On this button, child 1 carries the item id label, and a click sends a GM command that adds
    /// the item.
    /// </summary>
    [SerializeField] Button debugGetButton_;
    [SerializeField] Text debrisText_;
    [SerializeField] Text otherOutcome_;
    
    Item item_ = null;

    void Start()
    {
        this.debugGetButton_.onClick.AddListener(debugClick);
        if (GM.current.playerClub != null)
        {
            // reload runs on club events; OnDestroy removes it only while GM.IsAlive and the club
            // exist.
            GM.current.playerClub.addEventListener(reload);
	    }
    }
    void OnDestroy()
    {
	    if (GM.IsAlive && GM.current.playerClub != null)
	    {
		    GM.current.playerClub.removeEventListener(reload);
	    }
    }
    void OnEnable()
    {
        // On re-enable with an item loaded and flagOfEliteEnterGame set, the club listeners fire
        // and the view reloads; reload relies on item_ being set.
        if (this.item_ != null && GM.current.playerClub.flagOfEliteEnterGame)
        {
            GM.current.playerClub.invokeEventListeners();
            this.reload();
        }
    }
    void reload()
    {
        this.loadData(this.item_);
    }

    // 载入数据
    public void loadData(Item item)
    {
        this.item_ = item;
        this.currentArmorDisplayItem_.loadData(item);
        bool hasOutCome = false;
        // Fields outCome1 to outCome3 map to child slots 0 to 2, so outcomes_ needs at least three
        // children. A slot shows only for a normal or elite career stage whose careerSmall is set.
        for (var i = 1; i <= 3; ++i)
        {
            var oc = item.getValue<OutCome>("outCome" + i);
            var io = this.outcomes_.GetChild(i - 1).GetComponent<ItemOutCome>();
            if (oc != null && (oc.levelType == OutComeType.CareerSmall || oc.levelType == OutComeType.HardCareerSmall) && oc.careerSmall != null)
            {// 如果有掉落
                hasOutCome = true;
                io.gameObject.SetActive(true);
                io.loadData(oc);
            }
            else
            {// 未掉落
                io.gameObject.SetActive(false);
            }
        }

        if (hasOutCome)
        {// 如果有掉落
            this.otherOutcome_.gameObject.SetActive(false);
        }
        else
        {// 无掉落
            this.otherOutcome_.gameObject.SetActive(true);
            // With no usable stage, the memo of outCome1 is shown if that field is set, otherwise
            // a no-drops text.
            if (item.outCome1 != null)
            {// 如果有神术掉落设置
                this.otherOutcome_.text = item.outCome1.memo;
            }
            else
            {// 如果无设置
                this.otherOutcome_.text = l.localize("暂无掉落");
            }
        }

        // For card soul stones, the count line shows owned stones against those needed at the
        // card's current star. It is hidden at 5 stars or more and for other item types.
        if (this.item_.type == ClassType.CardSoulStone)
        {
	        var card = GM.current.playerClub.cards.FirstOrDefault(a => a.id == item.id);
	        var cardStar = 0;
	        var showFIFAAbility = 0;
	        if (card != null)
	        {
	            cardStar = card.star;
	            showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card);
	        }
	        else
	        {
	            // An unowned card falls back to its template's beginStar and ability.
	            var templateCard = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == item.id);
	            cardStar = templateCard.beginStar;
	            showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(templateCard);
		    }
	        if (cardStar < 5)
	        {
	            debrisText_.gameObject.SetActive(true);
		        var cloud = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == item.id);
	            var ownedCount = cloud == null ? 0 : cloud.number;
	            // The needed count comes from the CardStarEvolution row matching ability and star:
	            // callSoulStoneCount for an unowned card, soulStoneCount for an owned one.
	            // Example: owning 30 of 50 shows (30/50) with 30 in red, and owning 50 shows it
	            // uncoloured.
	            var needMoney = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility)
		            .FirstOrDefault(a => a.starLevel == cardStar).callSoulStoneCount;
	            if (card != null)
	            {
		            needMoney = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility)
			            .FirstOrDefault(a => a.starLevel == cardStar).soulStoneCount;
	            }

	            if (ownedCount >= needMoney)
	            {
		            debrisText_.text = string.Format("({0}/{1})", ownedCount, needMoney);

	            }
	            else
	            {
		            debrisText_.text = string.Format("(<color=#cc0000>{0}</color>/{1})", ownedCount, needMoney);
	            }
	        }
	        else
	        {
	            debrisText_.gameObject.SetActive(false);
	        }
        }
        else
        {
            debrisText_.gameObject.SetActive(false);
        }
        debugGetButton_.transform.GetChild(1).GetComponent<Text>().text = string.Format("[{0}]", item_.id);
    }

    // debug click
    void debugClick()
    {
        // The command is picked by item type, with addarmor as the default, and asks for 100 of
        // the item; an ArmorDebris with id 12 sends addarmordebris 12 100.
        var command = "addarmor";
        if (item_.type == ClassType.ArmorDebris)
        {
            command = "addarmordebris";
        }
        else if (item_.type == ClassType.DesignScroll)
        {
            command = "adddesignscroll";
        }
        else if (item_.type == ClassType.DesignScrollDebris)
        {
            command = "adddesignscrolldebris";
        }
        else if (item_.type == ClassType.CardSoulStone)
        {
	        command = "addcardsoulstone";
        }

        StartCoroutine(GM.current.sendGMCommed(string.Format("{0} {1} 100", command, item_.id)));
    }
}
