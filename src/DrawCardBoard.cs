/*
 * Runs the card-draw reveal screen. On wake it mutes the lobby music, then plays a timed reveal of
 * one drawn card: sounds and lazily created particle effects are picked by the card's FIFA ability
 * tier, and the avatar, name, position, flag and ability art scale in on staggered delays before
 * the confirm button appears. A single draw goes through loadData(DrawCard) and then the coroutine
 * loadData(Card). A ten-draw goes through drawTenTimes, which keeps only distinct high-tier cards
 * in groupItems_ and reveals them one per confirm click, with flagOfCountNumber as the cursor.
 * Both exit paths restore background music from saved settings and destroy the board, and
 * OnDestroy then passes the stored group and draw to whichever ten-draw panel is assigned.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance shows one draw session and then destroys itself. Coroutines started on it stop
/// when it is destroyed.
/// </summary>
public class DrawCardBoard : CCMaskBehaviour								///抽卡界面
{
    [SerializeField]
    protected Button confirmButton_;										///确认按钮
    [SerializeField]
    protected Button reClubButton_;											///重新创建球会按钮          
    [SerializeField]
    protected Button closeBoardButton_;										///退出按钮：退出抽卡单次键
    [SerializeField]
    protected Text memoText_;												///拥有但是无法升级文本打印者
    [SerializeField]
    protected Text nameText_;												///抽取非十连时的名字文本打印者
    [SerializeField]
    protected GameObject baller3DObj_;										///非十连时的非守门员3D展示
    [SerializeField]
    protected GameObject goalKeeper3DObj_;									///非十连时的守门员3D展示
    [SerializeField]
    protected Image countryImage_;											///非十连时的国家旗帜展示图
    [SerializeField]
    protected Image FIFAAbilityImage_;										///非十连时的球员FIFA能力图
    /// <summary>
    /// Keys run 0, 1, 2 in reveal order, because drawTenTimes adds each entry under allCardsLenght.
    /// confirmClick and drawTenTimes index it with flagOfCountNumber, so the keys must stay
    /// contiguous from zero.
    /// </summary>
    private Dictionary<int, ItemGroupItem> groupItems_ = new Dictionary<int, ItemGroupItem>();		///十连时需要逐个展示的物品
    [SerializeField]
    private Image[] starsImgs_;												///非十连时的抽中卡牌的星级图片
    [SerializeField]
    protected Image avatarImage_;											///非十连时的抽中卡牌的头像
    [SerializeField]
    protected Text positionText_;											///非十连时的抽中卡牌的位置文本打印者
    [SerializeField]
    protected GameObject fxyanhua_;											///固定展示的烟花
    [SerializeField]
    protected GameObject fxcaidai_;											///固定展示的彩带
    [SerializeField]
    protected GameObject fxshanguangdeng_;									///固定展示的闪光灯
    [SerializeField]
    protected GameObject fxpenhua_;											///固定展示的喷花
    [SerializeField]
    protected CCCameraShake ccCameraShake_;									///震动指针

    [SerializeField]
    protected Text countryNameText_;										///抽卡时的国家名字文本
    [SerializeField]
    protected Image fetterImage_;											///抽卡时：拥有但是无法升级 碎片给的金额图标展示
    /// <summary>
    /// Set on every reveal by the coroutine loadData. confirmClick reads it to skip the
    /// signing-board check when the card came back as soul stones.
    /// </summary>
    private bool isShowSoulStoneTip_;										///抽卡时：是否显示碎片转化提示
    [SerializeField]
    protected GameObject right_;											///Pos的偏移量
    /// <summary>
    /// Last revealed card; confirmClick matches its id against SignBaller entries after the reveal
    /// ends.
    /// </summary>
    private Card card_;														///数据层的卡牌实体类
    /// <summary>
    /// Set by loadData(DrawCard) or drawTenTimes. It is read for the chat broadcast and handed to
    /// drawTenPanel_ in OnDestroy.
    /// </summary>
    private DrawCard drawCard_;												///数据层的抽卡

    /// <summary>
    /// True from drawTenTimes until the last confirm. It switches confirmClick to step through
    /// groupItems_ and blocks the chat broadcast.
    /// </summary>
    private bool flagOfTenTimes = false;									///抽取十连卡牌的标志
    /// <summary>
    /// Key in groupItems_ of the card being shown now.
    /// </summary>
    private int flagOfCountNumber = 0;										///目前抽取到第几张卡牌
    /// <summary>
    /// Serves as the next key drawTenTimes adds under, so after filtering it equals
    /// groupItems_.Count.
    /// </summary>
    private int allCardsLenght = 0;											///已收录的卡牌数量

    /// <summary>
    /// Stored only so OnDestroy can pass it to the ten-draw panels.
    /// </summary>
    private ItemGroup itemGroup_;											//数据层的抽卡组
    /// <summary>
    /// These four are created by the loadfx coroutines the first time they are shown, and after
    /// that only toggled active.
    /// </summary>
    private GameObject FXYanHu_Blue;										///固定展示的特效：蓝色的烟花
    private GameObject FXCaiDai;											///固定展示的特效：彩带
    private GameObject FXDengGuang;											///固定展示的特效：灯光
    private GameObject FXYanHua;											///固定展示的特效：烟火

    /// <summary>
    /// When assigned, it receives itemGroup_ and drawCard_ in OnDestroy and takes over after this
    /// board closes.
    /// </summary>
    public DrawTenPanel drawTenPanel_;										///抽卡面板
    /// <summary>
    /// When assigned, it receives only itemGroup_ in OnDestroy.
    /// </summary>
    public TurntableCardTenPanel turntableCardTenPanel_;					///装备抽卡面板

    /// <summary>
    /// Runs once before any loadData call, so every reveal starts with the models, buttons and
    /// fetter icon hidden.
    /// </summary>
    void Awake()
    {
        //暂停大厅的背景音乐
        CMM.current.backgroudMusic.enabled = false;
        reClubButton_.gameObject.SetActive(false);
        confirmButton_.onClick.AddListener(confirmClick);
        reClubButton_.onClick.AddListener(reClub);                //重新创建球会的按钮
        closeBoardButton_.onClick.AddListener(closeBoardButton_click);   //退出单次抽卡键：此按钮为新添加
        goalKeeper3DObj_.gameObject.SetActive(false);
        baller3DObj_.gameObject.SetActive(false);
        confirmButton_.gameObject.SetActive(false);
        closeBoardButton_.gameObject.SetActive(false);
        fetterImage_.gameObject.SetActive(false);

        // Moves right_ 20 units lower on its local y, keeping x and z, through the shared UI
        // helper with unit scale.
        CMM.current.ui.ChangePos(right_.transform, Vector3.one, new Vector3(right_.transform.localPosition.x, right_.transform.localPosition.y - 20, right_.transform.localPosition.z));
    }

    /// <summary>
    /// For a fetter level-up this must run before the coroutine loadData(Card), because that
    /// coroutine reads drawCard_ to decide on the chat broadcast. The fetter icon is only ever
    /// turned on here, so once shown it stays visible.
    /// </summary>
    public void loadData(DrawCard drawCard)				///非十连的立即执行调用加载函数
    {
        drawCard_ = drawCard;

        if (drawCard != null && drawCard.type == DrawCardType.FetterLevelUp)
        {
            if (!fetterImage_.gameObject.activeSelf)
            {
                fetterImage_.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    ///  动画阶段控制器
    /// </summary>
    /// <param name="card">抽中的卡牌数据层</param>
    /// <param name="isUseClose">是否启用退出按钮</param>
    /// <param name="isShowSoulStoneTip">是否显示提示文字</param>
    /// <param name="soulName">名字</param>
    /// <param name="soulNum">碎片数量</param>
    public IEnumerator loadData(Card card, bool isUseClose = true, bool isShowSoulStoneTip = false, string soulName = "", int soulNum = 0)				//非十连的协程执行调用加载函数
    {
        // Kept for confirmClick, which uses it after the reveal has ended.
        card_ = card;

        // Resets every star to hidden and black. Nothing in this coroutine turns them back on;
        // starsValue does that when called.
        for (var j = 0; j < starsImgs_.Length; j++)
        {
            starsImgs_[j].color = Color.black;
            starsImgs_[j].gameObject.SetActive(false);
        }

        // Hides both exit buttons, so a repeated call during a ten-draw cannot be confirmed before
        // the 5.5 second step re-enables confirm.
        confirmButton_.gameObject.SetActive(false);
        closeBoardButton_.gameObject.SetActive(false);
        memoText_.text = "";
        memoText_.gameObject.SetActive(false);
        bool isShowPosition = false;
        isShowSoulStoneTip_ = isShowSoulStoneTip;

        // This tier is used only to pick sounds and effects; the ability image further down asks
        // again with the extra true argument. Tiers without a case, such as GodCard, change
        // nothing in the switch, so the effects stay as the previous reveal left them.
        int FIFAAbilityType = GM.current.playerClub.getCardFIFAAbility(card);

		// 根据抽卡特效的字段做特效判断
        switch (FIFAAbilityType)
        {
            // Bronze plays a single clap and shows only the flash-lamp effect.
            case (int)FIFAAbilityEnum.BronzeCard:

                CMM.current.playSoundEffectBackup1("Audio/drawCardHandclap");
                loadfxyanhua(false);
                loadfxcaidai(false);
                loadfxshanguangdeng(true);
                loadfxpenhua(false);
                break;

            case (int)FIFAAbilityEnum.SilverCard:

                CMM.current.playSoundEffectBackup2("Audio/drawCardCheer");
                CMM.current.playSoundEffectBackup3("Audio/drawCardCamera");
                // The camera sound loops until the 4 second step clears loop.
                CMM.current.soundEffectBackup3.loop = true;

                transform.runAction(new CCSequence(new CCDelayTime(4.0f), new CCCallFunc(() =>
                {
                    CMM.current.soundEffectBackup3.loop = false;
                })));

                // At 2.3 seconds the win jingle plays on the main effect channel, and that channel
                // is set to half volume.
                transform.runAction(new CCSequence(new CCDelayTime(2.3f), new CCCallFunc(() =>
                {
                    CMM.current.playSoundEffect("Audio/winGame");
                    CMM.current.soundEffect.volume = 0.5f;
                })));

                loadfxyanhua(false);
                loadfxcaidai(false);
                loadfxshanguangdeng(true);
                loadfxpenhua(true);
                break;

            // Gold adds the blue firework effect and a firework sound at 0.5 seconds. The cheer,
            // the camera loop and the win jingle keep the same timing as silver.
            case (int)FIFAAbilityEnum.GoldCard:

                CMM.current.playSoundEffectBackup2("Audio/drawCardCheer");
                CMM.current.playSoundEffectBackup3("Audio/drawCardCamera");
                CMM.current.soundEffectBackup3.loop = true;

                loadfxyanhua(true);
                loadfxcaidai(false);
                loadfxshanguangdeng(true);
                loadfxpenhua(true);

                transform.runAction(new CCSequence(new CCDelayTime(4.0f), new CCCallFunc(() =>
                {
                    CMM.current.soundEffectBackup3.loop = false;
                })));

                transform.runAction(new CCSequence(new CCDelayTime(0.5f), new CCCallFunc(() =>
                {
                    CMM.current.playSoundEffectBackup4("Audio/drawCardFireworks");
                })));

                transform.runAction(new CCSequence(new CCDelayTime(2.3f), new CCCallFunc(() =>
                {
                    CMM.current.playSoundEffect("Audio/winGame");
                    CMM.current.soundEffect.volume = 0.5f;
                })));

                break;

            // Legend and diamond share one branch. Diamond also shows the ribbon effect and swaps
            // the tier label used in the chat message.
            case (int)FIFAAbilityEnum.Legend:
            case (int)FIFAAbilityEnum.DiamondCard:

                string levlName = "传说级";
                if (FIFAAbilityType == (int)FIFAAbilityEnum.DiamondCard)
                {
                    levlName = "钻石级";
                }
                CMM.current.playSoundEffectBackup2("Audio/drawCardCheer");
                CMM.current.playSoundEffectBackup3("Audio/drawCardCamera");
                CMM.current.soundEffectBackup3.loop = true;

                loadfxyanhua(true);
                loadfxcaidai(FIFAAbilityType == (int)FIFAAbilityEnum.DiamondCard ? true : false);
                loadfxshanguangdeng(true);
                loadfxpenhua(true);

                transform.runAction(new CCSequence(new CCDelayTime(4.0f), new CCCallFunc(() =>
                {
                    CMM.current.soundEffectBackup3.loop = false;
                })));

                transform.runAction(new CCSequence(new CCDelayTime(0.5f), new CCCallFunc(() =>
                {
                    CMM.current.playSoundEffectBackup4("Audio/drawCardFireworks");
                })));

                transform.runAction(new CCSequence(new CCDelayTime(2.3f), new CCCallFunc(() =>
                {
                    CMM.current.playSoundEffect("Audio/winGame");
                    CMM.current.soundEffect.volume = 0.5f;
                })));

                // Broadcasts only for a single fetter level-up draw, which needs
                // loadData(DrawCard) to have set drawCard_ first; a ten-draw never broadcasts
                // here.
                if (drawCard_ != null && drawCard_.type == DrawCardType.FetterLevelUp && !flagOfTenTimes)
                {
                    // A channel id is the club's area id, an equals sign and the channel name,
                    // e.g. area 12 gives "12=BigHorn".
                    string channelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.BigHorn.ToString();
                    var chat = new ChatData
                    {
                        message = string.Format(l.localize("俱乐部获得<color=yellow>{0}</color>默契卡<color=yellow>{1}</color>。"), levlName, card.name),
                        userNickName = GM.current.playerClub.name,
                        channel = ChatChannel.BigHorn,
                        channelId = channelId
                    };
                    GM.current.im.addChat(chat);


                    // The same message is sent again to the world channel, so each broadcast adds
                    // two chat entries.
                    string worldchannelId = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd.ToString();
                    var worldchat = new ChatData
                    {
                        message = string.Format(l.localize("俱乐部获得<color=yellow>{0}</color>默契卡<color=yellow>{1}</color>。"), levlName, card.name),
                        userNickName = GM.current.playerClub.name,
                        channel = ChatChannel.Wolrd,
                        channelId = worldchannelId
                    };
                    GM.current.im.addChat(worldchat);
                }

                break;
        }

        // The second lookup, with true, picks the ability artwork. The image is hidden now and
        // shown with its sound at 4 seconds.
        FIFAAbilityType = GM.current.playerClub.getCardFIFAAbility(card, true);
        FIFAAbilityImage_.gameObject.SetActive(false);
        FIFAAbilityImage_.sprite = CMM.current.ui.createSprite<DrawCardTextImage>(FIFAAbilityType);
        transform.runAction(new CCSequence(new CCDelayTime(4), new CCCallFunc(() =>
        {
            CMM.current.playSoundEffectBackup5("Audio/drawCardFIFAAbility");
            FIFAAbilityImage_.gameObject.SetActive(true);
        })));


        // Each label below starts at scale zero and grows to 0.5 over one second after its own
        // delay: avatar at 1 s, name at 2 s, position at 2.5 s and flag at 3 s, so the reveal
        // builds up in that order.
        countryImage_.transform.localScale = Vector3.zero;
        countryImage_.sprite = CMM.current.ui.createSprite<CardCountry>(card.countryId);
        // The country name comes from a CardCountry entity built from the same id as the flag
        // sprite.
        var countryItem = CCEntityFactory.create<CardCountry>(card.countryId);
        countryNameText_.text = countryItem.country;
        countryImage_.transform.runAction(new CCSequence(new CCDelayTime(3.0f), new CCScaleTo(1.0f, 0.5f)));

        // Goalkeepers use their own model object. The other model is hidden and its animator
        // disabled, so only one figure plays.
        if (card.footballerPosition1 == CardPostion.GK)
        {
            // Only the goalkeeper branch passes true to changeModel.
            isShowPosition = true;
            goalKeeper3DObj_.GetComponent<Animator>().enabled = true;
            baller3DObj_.GetComponent<Animator>().enabled = false;

            goalKeeper3DObj_.transform.localPosition = new Vector3(4f, -175f, 7f);
            goalKeeper3DObj_.transform.localRotation = Quaternion.Euler(Vector3.zero);
            goalKeeper3DObj_.gameObject.SetActive(true);
            baller3DObj_.gameObject.SetActive(false);
            // Only the model just activated passes its activeSelf check, so ButtonClick is set on
            // that one alone; the 1.5 second step below clears it again.
            if (goalKeeper3DObj_.activeSelf)
            {
                goalKeeper3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            }

            if (baller3DObj_.activeSelf)
            {
                baller3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            }

            GM.current.changeModel(goalKeeper3DObj_, card.resId, GM.current.playerClub, 1, isShowPosition);
        }
        else
        {
            goalKeeper3DObj_.GetComponent<Animator>().enabled = false;
            baller3DObj_.GetComponent<Animator>().enabled = true;

            baller3DObj_.transform.localPosition = new Vector3(4f, -175f, 7f);
            baller3DObj_.transform.localRotation = Quaternion.Euler(Vector3.zero);
            goalKeeper3DObj_.gameObject.SetActive(false);
            baller3DObj_.gameObject.SetActive(true);
            if (goalKeeper3DObj_.activeSelf)
            {
                goalKeeper3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            }

            if (baller3DObj_.activeSelf)
            {
                baller3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            }

            GM.current.changeModel(baller3DObj_, card.resId, GM.current.playerClub, 1, isShowPosition);
        }

        // ButtonClick stays true for only 1.5 seconds. confirmClick sets it again on both models
        // before the next reveal.
        transform.runAction(new CCSequence(new CCDelayTime(1.5f), new CCCallFunc(() =>
        {
            if (goalKeeper3DObj_.activeSelf)
            {
                goalKeeper3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", false);
            }

            if (baller3DObj_.activeSelf)
            {
                baller3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", false);
            }
        })));

        avatarImage_.transform.localScale = Vector3.zero;
        avatarImage_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
        avatarImage_.transform.runAction(new CCSequence(new CCDelayTime(1.0f), new CCScaleTo(1.0f, 0.5f)));


        nameText_.transform.localScale = Vector3.zero;
        nameText_.text = card.name;
        nameText_.transform.runAction(new CCSequence(new CCDelayTime(2.0f), new CCScaleTo(1.0f, 0.5f)));

        positionText_.transform.localScale = Vector3.zero;
        // The position label uses the club's display name for the card's first listed position.
        positionText_.text = GM.current.playerClub.getCardPosChName(card.footballerPosition1);
        positionText_.transform.runAction(new CCSequence(new CCDelayTime(2.5f), new CCScaleTo(1.0f, 0.5f)));
        // The tip names the card and its shard count, e.g. soulNum 30 tells the player the owned
        // card became 30 shards. i_display waits 5 seconds before showing it.
        if (isShowSoulStoneTip_)
        {
            string conText = "您已经拥有" + soulName + ",转化为" + soulNum + "个球员合约碎片";
            StartCoroutine(i_display(conText));
        }
        else
        {
            memoText_.gameObject.SetActive(false);
        }

        // Confirm becomes clickable at 5.5 seconds, after every timed step above has started;
        // until then the reveal cannot be advanced.
        transform.runAction(new CCSequence(new CCDelayTime(5.5f), new CCCallFunc(() =>
        {
            confirmButton_.gameObject.SetActive(true);
        })));

        // The coroutine itself ends after one frame while the reveal continues through queued
        // actions and effect coroutines, so a caller cannot wait on it for the reveal to finish.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 右上角关闭按钮
    /// </summary>
    void closeBoardButton_click()			///右上角关闭按钮
    {
        // Restores background music the same way confirmClick does, then destroys the board at
        // once, which runs OnDestroy.
        CMM.current.playSoundEffect("Audio/hitButton");

        // Settings are read from disk under the channel id, area id and account id joined by
        // underscores, plus a suffix. A flag of 0 turns music on, any other value keeps it off,
        // and missing settings turn it on.
        var sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_SysDiskData");
        if (sysDiskData != null)
        {
            if (sysDiskData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
        }
        else
        {
            CMM.current.backgroudMusic.enabled = true;
        }

        // DestroyImmediate removes the board and its effect children within this call.
        DestroyImmediate(gameObject);
    }
    void reClub()		///重新创建球会
    {
        // Opens a confirmation board; only its OnConfirm callback starts reClubClick.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("重新创建俱乐部将从创建俱乐部名开始，并更换<color=#FF0000>首抽球员</color>。您是否需要重建俱乐部更换<color=#FF0000>首抽球员</color>？"))).OnConfirm = () =>
        {
            StartCoroutine(reClubClick());
        };
    }
    IEnumerator reClubClick()	///重新创建球会
    {
        // Yields to the end of the current frame and then ends.
        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator OnEnterGameClick()	///Click回调
    {
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Handles both draw modes. In a ten-draw it moves to the next stored card, or closes after the
    /// last one. In a single draw it may open the signing board before closing.
    /// </summary>
    protected void confirmClick()			///确认按钮
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        var sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_SysDiskData");
        if (sysDiskData != null)
        {
            if (sysDiskData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
        }
        else
        {
            // Same music rule as closeBoardButton_click: saved flag 0 means on, other values off,
            // and no saved settings means on.
            CMM.current.backgroudMusic.enabled = true;
        }

        if (flagOfTenTimes)
        {

            // Sets ButtonClick on both models, whichever is active, and hides the spray effect
            // before the next reveal picks its own effects.
            goalKeeper3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            baller3DObj_.gameObject.GetComponent<Animator>().SetBool("ButtonClick", true);
            loadfxpenhua(false);

            // With two stored cards, the first click moves to key 1 and starts its reveal. The
            // second click makes the key 2, which equals the count, and closes the board.
            flagOfCountNumber = flagOfCountNumber + 1;

            if (flagOfCountNumber == groupItems_.Count)
            {
                flagOfCountNumber = 0;
                allCardsLenght = 0;
                // Destroying here runs OnDestroy, which hands itemGroup_ and drawCard_ to the
                // assigned ten-draw panel.
                DestroyImmediate(gameObject);
                flagOfTenTimes = false;
            }
            else
            {
                if (groupItems_[flagOfCountNumber].type == ClassType.Card)
                {
                    var card = CCEntityFactory.create<Card>(groupItems_[flagOfCountNumber].id);
                    StartCoroutine(loadData(card));
                }
                else if (groupItems_[flagOfCountNumber].type == ClassType.CardToCardSoulStone)
                {
                    // Soul stone items look the card up among the club's owned cards, and the
                    // item's number is passed as the shard count shown in the tip.
                    var card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, groupItems_[flagOfCountNumber].id);
                    StartCoroutine(loadData(card, true, true, card.name, groupItems_[flagOfCountNumber].number));
                }
                else if (groupItems_[flagOfCountNumber].type == ClassType.FetterLevelUpDebris)
                {
                    // Falls back to a new entity when the club does not own the card.
                    // loadData(drawCard_) then shows the fetter icon if the draw is a fetter
                    // level-up.
                    var card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, groupItems_[flagOfCountNumber].id);

                    if (card == null)
                    {
                        card = CCEntityFactory.create<Card>(groupItems_[flagOfCountNumber].id);
                    }

                    StartCoroutine(loadData(card));
                    loadData(drawCard_);
                }
            }
        }
        else
        {
            // A single fetter level-up draw closes without checking for signing boards.
            if (drawCard_ != null && drawCard_.type == DrawCardType.FetterLevelUp)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                if (!isShowSoulStoneTip_)
                {
                    // Every SignBaller entry whose cardId equals the drawn card's id opens a
                    // signing board, so duplicate entries each open one.
                    var signNewBallers = CCEntityFactory.createBySource<SignBaller>();
                    for (var i = 0; i < signNewBallers.Length; i++)
                    {
                        if (card_.id == signNewBallers[i].cardId)
                        {
                            CMM.current.ui.show<SignNewBallerBoard>().loadData(card_);
                        }
                    }
                }

                // The board closes even when a signing board was opened.
                DestroyImmediate(gameObject);
            }
        }
    }

    /// <summary>
    /// Keeps only Legend, Diamond and GodCard items of type Card or CardToCardSoulStone, skips any
    /// whose id and type are already kept, and starts revealing the first. All other items are left
    /// to the ten-draw panel, which gets itemGroup_ in OnDestroy.
    /// </summary>
    public void drawTenTimes(ItemGroup itemGroup, DrawCard drawCard)				///抽取十连时的调用加载函数
    {
        flagOfTenTimes = true;
        itemGroup_ = itemGroup;
        drawCard_ = drawCard;
        allCardsLenght = 0;
        flagOfCountNumber = 0;
        // For items [gold card A, legend card B, legend card B, diamond soul stone C], groupItems_
        // ends as {0: B, 1: C} and allCardsLenght as 2.
        for (var j = 0; j < itemGroup.groupItems.Length; j++)
        {
            var card = itemGroup.groupItems[j];
            if (card != null)
            {
                // The tier comes from a new Card entity built from the item id, whatever the
                // item's type.
                var any = CCEntityFactory.create<Card>(card.id);
                int FIFAAbilityType = GM.current.playerClub.getCardFIFAAbility(any);
                if (FIFAAbilityType == (int)FIFAAbilityEnum.Legend || FIFAAbilityType == (int)FIFAAbilityEnum.DiamondCard || FIFAAbilityType == (int)FIFAAbilityEnum.GodCard)
                {
                    if (itemGroup.groupItems[j].type == ClassType.Card || itemGroup.groupItems[j].type == ClassType.CardToCardSoulStone)
                    {
                        bool isFindItem = true;
                        // Scans keys 0 to Count-1, which works only because keys are added
                        // contiguously.
                        for (int i = 0; i < groupItems_.Count; i++)
                        {
                            if (groupItems_[i].id == itemGroup.groupItems[j].id && groupItems_[i].type == itemGroup.groupItems[j].type)
                            {
                                isFindItem = false;
                                break;
                            }
                        }

                        if (isFindItem)
                        {
                            groupItems_.Add(allCardsLenght, itemGroup.groupItems[j]);
                            allCardsLenght++;
                        }

                    }

                }

            }
        }

        // When no item qualified, the count is zero, so the board destroys itself at once and
        // OnDestroy passes the group straight to the panel.
        if (flagOfCountNumber == groupItems_.Count)
        {
            flagOfCountNumber = 0;
            allCardsLenght = 0;
            DestroyImmediate(gameObject);
            flagOfTenTimes = false;
        }
        else
        {
            if (groupItems_[flagOfCountNumber].type == ClassType.Card)
            {
                var card = CCEntityFactory.create<Card>(groupItems_[flagOfCountNumber].id);
                StartCoroutine(loadData(card));
            }
            else if (groupItems_[flagOfCountNumber].type == ClassType.CardToCardSoulStone)
            {
                var card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, groupItems_[flagOfCountNumber].id);

                StartCoroutine(loadData(card, true, true, card.name, groupItems_[flagOfCountNumber].number));
            }
            else if (groupItems_[flagOfCountNumber].type == ClassType.FetterLevelUpDebris)
            {
                var card = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, groupItems_[flagOfCountNumber].id);
                if (card == null)
                {
                    card = CCEntityFactory.create<Card>(groupItems_[flagOfCountNumber].id);
                }

                StartCoroutine(loadData(card));
                // Passes the draw given to this method, which is the same object just stored in
                // drawCard_.
                loadData(drawCard);
            }
        }
    }
    /// <summary>
    /// Starts the text off the right edge of its parent and waits 5 seconds. It then slides the
    /// text in to x = 5 over 2.5 s, holds it for 0.5 s and slides it out past the left edge.
    /// </summary>
    IEnumerator i_display(string text)						///跑字函数
    {
        if (text != null)
        {
            var selfRectTransform = memoText_.transform as RectTransform;
            var parentRectTransform = memoText_.transform.parent as RectTransform;
            // Stopping queued actions first keeps an earlier scroll from moving the text at the
            // same time.
            selfRectTransform.stopAllAction();
            selfRectTransform.anchoredPosition = new Vector2(parentRectTransform.rect.width, selfRectTransform.anchoredPosition.y);

            yield return new WaitForSeconds(5.0f);

            memoText_.gameObject.SetActive(true);
            memoText_.text = text;

            // The exit takes (width + 10) / 100 seconds, e.g. a label 390 wide takes 4 seconds.
            var t = (selfRectTransform.rect.width + 10) / 100;
            var t1 = 2.5f;
            var t2 = 0.5f;
            selfRectTransform.runActions(
                new CCMoveToAP(new Vector2(5, selfRectTransform.anchoredPosition.y), t1),
                new CCDelayTime(t2),
                new CCMoveToAP(new Vector2(-selfRectTransform.rect.width - 80, selfRectTransform.anchoredPosition.y), t)
                );
        }
    }

    /// <summary>
    /// Shows the first starValue stars in white and hides the rest, e.g. 3 with five images shows
    /// indices 0 to 2. Values above the array length show all stars; zero or less hides all.
    /// </summary>
    void starsValue(int starValue)							///抽中不同卡牌添加不同的星星数
    {
        if (starsImgs_ != null)
        {
            for (var i = 0; i < starsImgs_.Length; i++)
            {
                if (i < starValue)
                {
                    starsImgs_[i].gameObject.SetActive(true);
                    starsImgs_[i].color = Color.white;
                }
                else
                {
                    starsImgs_[i].gameObject.SetActive(false);
                }
            }
        }
    }

    #region 创建游戏内的特效

    /// <summary>
    /// Each loader starts a coroutine that waits 0.1 seconds before acting, so the change appears a
    /// moment after the call rather than at once.
    /// </summary>
    void loadfxyanhua(bool isShow)
    {
        StartCoroutine(loadfxyanhuaIE(isShow));
    }
    IEnumerator loadfxyanhuaIE(bool isShow)						///创建烟花特效
    {
        yield return new WaitForSeconds(0.1f);
        if (isShow)
        {
            // The prefab is instantiated and parented to this board only the first time it is
            // shown. Later shows and hides just toggle it, and hiding before it exists does
            // nothing.
            if (FXYanHu_Blue == null)
            {
                // The loaded asset reference in the field is replaced by its instance on the next
                // line.
                FXYanHu_Blue = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI_Effect/FXYanHu_Blue");
                FXYanHu_Blue = Instantiate(FXYanHu_Blue);
                FXYanHu_Blue.transform.SetParent(transform);
                FXYanHu_Blue.transform.localPosition = new Vector3(271.8351f, 784.8944f, 3556.179f);
                FXYanHu_Blue.transform.localRotation = new Quaternion(2.708206f, 19.13228f, -173.9415f, 0);
                FXYanHu_Blue.transform.localScale = new Vector3(1, 1, 1);
                FXYanHu_Blue.SetActive(true);
            }
            else
            {
                FXYanHu_Blue.SetActive(true);
            }
        }
        else
        {
            if (FXYanHu_Blue != null)
            {
                FXYanHu_Blue.SetActive(false);
            }
        }
    }
    void loadfxcaidai(bool isShow)
    {
        StartCoroutine(loadfxcaidaiIE(isShow));
    }
    IEnumerator loadfxcaidaiIE(bool isShow)						///创建彩带动画
    {
        yield return new WaitForSeconds(0.1f);
        if (isShow)
        {
            if (FXCaiDai == null)
            {
                // The ribbon effect sits at the board's origin, while the other effects use fixed
                // offsets.
                FXCaiDai = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI_Effect/FXCaiDai");
                FXCaiDai = Instantiate(FXCaiDai);
                FXCaiDai.transform.SetParent(transform);
                FXCaiDai.transform.localPosition = Vector3.zero;
                FXCaiDai.transform.localScale = new Vector3(1, 1, 1);
                FXCaiDai.SetActive(true);
            }
            else
            {
                FXCaiDai.SetActive(true);
            }
        }
        else
        {
            if (FXCaiDai != null)
            {
                FXCaiDai.SetActive(false);
            }
        }
    }

    void loadfxshanguangdeng(bool isShow)
    {
        StartCoroutine(loadfxshanguangdengIE(isShow));
    }
    IEnumerator loadfxshanguangdengIE(bool isShow)				///创建闪光灯动画
    {
        yield return new WaitForSeconds(0.1f);
        if (isShow)
        {
            if (FXDengGuang == null)
            {
                // The flash-lamp effect is turned on by every tier case in the reveal switch.
                FXDengGuang = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI_Effect/FXDengGuang");
                FXDengGuang = Instantiate(FXDengGuang);
                FXDengGuang.transform.SetParent(transform);
                FXDengGuang.transform.localPosition = new Vector3(-639f, 332f, -16f);
                FXDengGuang.transform.localRotation = new Quaternion(-74.76599f, 111.2182f, 173.3817f, 0f);
                FXDengGuang.transform.localScale = new Vector3(1, 1, 1);
                FXDengGuang.SetActive(true);
            }
            else
            {
                FXDengGuang.SetActive(true);
            }
        }
        else
        {
            if (FXDengGuang != null)
            {
                FXDengGuang.SetActive(false);
            }
        }

    }

    /// <summary>
    /// The spray effect is shown for silver and above, and hidden for bronze and by confirmClick
    /// before each later ten-draw reveal.
    /// </summary>
    void loadfxpenhua(bool isShow)
    {
        StartCoroutine(loadfxpenhuaIE(isShow));
    }

    /// <summary>
    /// 创建喷花特效
    /// </summary>
    IEnumerator loadfxpenhuaIE(bool isShow)						
    {
        yield return new WaitForSeconds(0.1f);
        if (isShow)
        {
            if (FXYanHua == null)
            {
                // The spray effect is kept in the FXYanHua field, while the fireworks requested by
                // loadfxyanhua are kept in FXYanHu_Blue.
                FXYanHua = ZalsaRexManager.loadAsset<GameObject>("Prefabs/UI_Effect/FXYanHua");
                FXYanHua = Instantiate(FXYanHua);
                FXYanHua.transform.SetParent(transform);
                FXYanHua.transform.localPosition = new Vector3(-567f, -236f, -71f);
                FXYanHua.transform.localScale = new Vector3(1, 1, 1);
                FXYanHua.SetActive(true);
            }
            else
            {
                FXYanHua.SetActive(true);
            }
        }
        else
        {
            if (FXYanHua != null)
            {
                FXYanHua.SetActive(false);
            }
        }

    }

    #endregion

    /// <summary>
    /// Runs on both DestroyImmediate calls and on any other destruction. It clears the stored
    /// items, then gives the draw panel the group and draw and the turntable panel only the group.
    /// For a single draw itemGroup_ was never set, so the panels receive null for it.
    /// </summary>
    void OnDestroy()				///销毁抽卡界面
    {
        if (groupItems_ != null)
        {
            groupItems_.Clear();
        }

        if (drawTenPanel_ != null)
        {
            drawTenPanel_.loadData(itemGroup_, drawCard_);
        }

        if (turntableCardTenPanel_ != null)
        {
            turntableCardTenPanel_.loadData(itemGroup_);
        }
    }
}
