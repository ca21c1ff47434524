/*
 * Shows a club's visiting card. onLoad stores the club id and flags, then Start wires the buttons
 * and runs loadDate. loadDate fetches the card from the server, fills the name, level, experience,
 * cup, stars and the single or double rank panel, and then loads the 3D assistant model. When the
 * viewed club is the player's own, the rename, badge, info-visibility and double-rank controls
 * appear, and toggling either flag sends both flags back through SetVisitingCardFalg before
 * redrawing. The selects array drives the toggle bars and rank tabs, and a listener on the player
 * club redraws the badge when that club's data changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAShareBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button clubBorderTrans_;  //队徽和队标
    [SerializeField]
    protected GameObject clubBorder_;  //队徽外形
    [SerializeField]
    private Button changeNameButton_;  //改名Button
    [SerializeField]
    private Button changeBadgeButton_;  //修改队标Button
    [SerializeField]
    private Text name_;  //名称
    [SerializeField]
    private Text guild_;  //公会
    [SerializeField]
    private Text season_;  //赛季
    [SerializeField]
    private Text level_;  //等级
    [SerializeField]
    private Text id_;  //ID
    [SerializeField]
    private Text vip_;  //VIP
    [SerializeField]
    private Text exp_;  //经验值
    [SerializeField]
    private Text item_;  //道具
    [SerializeField]
    private Text skillBook_;  //技能书
    [SerializeField]
    private Text total_;  //总场次
    [SerializeField]
    private Text totalNumber_;  //总场次数
    [SerializeField]
    private Text win_;  //胜利场次
    [SerializeField]
    private Text winNumber_;  //胜利场次数
    [SerializeField]
    private Text maxSeason_;   //最高赛季
    [SerializeField]
    private Text maxSeasonNumber_;  //最高赛季名称
    [SerializeField]
    private Text maxPaiMing_;   //最高排名
    [SerializeField]
    private Text maxPaiMingNumber_;//最高排名数

    [SerializeField]
    protected Button cupsRoomButton_;  //奖杯室Button
    [SerializeField]
    private Image cupImage_;  //奖杯图标
    [SerializeField]
    protected Text cuptext_;  //奖杯排位

    [SerializeField]
    protected PRIVORAQualityStarSSSGroup starGroup_;  //星级组件

    [SerializeField]
    protected Button showInfoButton_;  //显示名片信息
    [SerializeField]
    protected Button doubleButton_;  //双人排位信息

    /// <summary>
    /// Six entries are used: 0 and 1 show the info on/off bar, 2 and 3 the single/double bar, and 4
    /// and 5 the single and double rank tabs.
    /// </summary>
    [SerializeField]
    protected GameObject[] selects; //切换背景条

    [SerializeField]
    protected Transform role3D_;
    [SerializeField]
    private GameObject idObject_;  //ID对象
    [SerializeField]
    protected Button addFriendButton_;  //添加好友Button

    [SerializeField]
    protected Button closeButton_;  //关闭Button

    /// <summary>
    /// Set only by onLoad; every server request, the self checks and the honor room use this id.
    /// </summary>
    private int clubId_;  //俱乐部Id
    [SerializeField]
    protected GameObject textObjs_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;
    private PRIVORAAssistantJerseyFashion assistantJersey_;
    private PRIVORAQualityShareInfo qualify_;
    private PRIVORADoubleRowShareInfo doubleQualify_;
    private int borderId_;
    private int badgeId_;

    private GameObject real3DBallerObj_;

    private bool isSelf_;
    /// <summary>
    /// Becomes true in onLoad, so OnEnable reloads only a board that has been given a club.
    /// </summary>
    private bool isFirstLoad = false;
    private int isDouble = 0; //1 显示双排 0 显示单排
    private bool isShow = false;//1 显示信息 0 隐藏信息

    private int model = -1;  //类型
    private void Start()
    {
        //创建首席助手的临时结构
        PRIVORAEntityFactory.createBySource<PRIVORAAssistantJerseyFashion>();

        changeNameButton_.onClick.AddListener(changeName);  //改名
        changeBadgeButton_.onClick.AddListener(changeBadge);  //修改队标
        cupsRoomButton_.onClick.AddListener(cupsRoomButton_click);  //奖杯室
        showInfoButton_.onClick.AddListener(showInfoButton_click);//显示信息
        doubleButton_.onClick.AddListener(doubleButton_click);//单双排
        addFriendButton_.onClick.AddListener(addButton_click);  //添加好友       

        changeNameButton_.gameObject.SetActive(false);
        changeBadgeButton_.gameObject.SetActive(false);
        idObject_.gameObject.SetActive(false);

        //添加数据监听
        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
        closeButton_.onClick.AddListener(closeClick);  //关闭

        // Both coroutines run side by side, so the text reveal does not wait for the server data.
        StartCoroutine(loadDate());
        StartCoroutine(showTextObj());
    }

    /// <summary>
    /// Reveals every Text under textObjs_, inactive ones included, one per frame: each waits for
    /// the end of a frame before switching on, so 5 texts take 5 frames.
    /// </summary>
    IEnumerator showTextObj()
    {
        var temp = textObjs_.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < temp.Length; i++)
        {
            yield return new WaitForEndOfFrame();
            temp[i].gameObject.SetActive(true);
        }

        yield break;
    }
    /// <summary>
    /// Re-enabling the board fetches the card again, so changes made elsewhere show when it
    /// reappears.
    /// </summary>
    void OnEnable()
    {
        //每次刷新时请求服务器数据
        if (isFirstLoad)
        {
            StartCoroutine(loadDate());
        }
    }

    void OnDestroy()
    {
        // The manager may already be gone during shutdown, so the listener is removed only while
        // it still exists.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            //移除数据监听
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
    }

    /// <summary>
    /// 数据变化
    /// </summary>
    private void onDataChanged()
    {
        // Changes to the player's club are ignored unless this board is showing that same club.
        if (clubId_ != DFCGM.current.PRIVORAPlayerClub.id)
        {
            return;
        }
        //加载队徽和队标
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_.transform);
        // This redraws the player's own border and badge, only while the board shows the player's
        // own club.
        DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_.transform, PRIVORAMatchType.None, true);
    }


    /// <summary>
    /// 打开名片, 类型有俱乐部ID(-1),以及其它参数,其它一些好友的公共界面
    /// </summary>
    /// <param name="id"></param>
    public void onLoad (int id, int isshow = 1, int isdouble = 0)
    {
        isFirstLoad = true;
        clubId_ = id;
        // The isshow argument is inverted: 0 means show, so onLoad(id) with the default 1 starts
        // hidden until loadDate reads the saved flag for the player's own club.
        isShow = isshow == 0 ? true : false;
        isDouble = isdouble;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <returns></returns>
    IEnumerator loadDate ()
    {
        // The cup button stays hidden until the card has loaded and its icon is set further down.
        cupsRoomButton_.gameObject.SetActive(false);
        //开始同步数据
        PRIVORAGetVisitingCardWrapper getVisitingCardWrapper = new PRIVORAGetVisitingCardWrapper();
        getVisitingCardWrapper.visitedClubId = clubId_;
        yield return StartCoroutine(getVisitingCardWrapper.sync());

        // On a server error the coroutine stops and the board keeps whatever it showed before.
        if (getVisitingCardWrapper.hasServerError)
        {
            yield break;
        }
        //同步…
        getVisitingCardWrapper.syncToMemory();

        //如果等于玩家ID, 则显示改名和修改队标按钮，其他情况关闭按钮显示,俱乐部信息可以修改，其他情况，屏蔽显示和 双排按钮之类
        if (getVisitingCardWrapper.visitedClubId == DFCGM.current.PRIVORAPlayerClub.id)
        {
            changeNameButton_.gameObject.SetActive(true);
            changeBadgeButton_.gameObject.SetActive(true);
            idObject_.SetActive(true);
            showInfoButton_.gameObject.SetActive(true);
            // The double-rank toggle appears only when doubleRowSign is 1.
            doubleButton_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.doubleRowSign == 1);

            // On the player's own card the saved server flags replace the values passed to onLoad,
            // and both toggle bars are redrawn from them.
            isShow = DFCGM.current.PRIVORAPlayerClub.visitCardFlag == 0 ? true : false;
            isDouble = DFCGM.current.PRIVORAPlayerClub.doubleFlag;           
            setShowInfo(1);
            setShowInfo(2);
        }
        else
        {
            showInfoButton_.gameObject.SetActive(false);
            doubleButton_.gameObject.SetActive(false);
        }

        borderId_ = getVisitingCardWrapper.vistingCard.borderId;
        badgeId_ = getVisitingCardWrapper.vistingCard.badgeId;
        //队名
        name_.text = getVisitingCardWrapper.vistingCard.name;
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clubId_);
        }

        //公会
        if (getVisitingCardWrapper.vistingCard.societyName != "")
        {
            // Written only when the card has a guild name; otherwise guild_ keeps the text it
            // already had.
            guild_.text = DFCI.DFClocalize("公会：") + getVisitingCardWrapper.vistingCard.societyName;
        }

        //赛季
        season_.text = getVisitingCardWrapper.vistingCard.qualify.qualifySocre.ToString();
        //等级
        level_.text = getVisitingCardWrapper.vistingCard.level.ToString();
        //经验值
        PRIVORAClubLevel[] level = PRIVORAEntityFactory.createBySource<PRIVORAClubLevel>();
        // Finds the level table row whose id equals the club level. For example, level 5 with 120
        // exp and a levelUpExp of 300 shows "120/300"; with no matching row, exp_ is left
        // unchanged.
        for (int i = 0; i < level.Length; i++)
        {
            if (getVisitingCardWrapper.vistingCard.level == level[i].id)
            {
                exp_.text = string.Format("{0}/{1}", getVisitingCardWrapper.vistingCard.exp, level[i].levelUpExp);
            }
        }

        //ID
        id_.transform.parent.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.id == getVisitingCardWrapper.visitedClubId);
        // The ID row's parent is visible only on the player's own card, but the text is always
        // filled.
        id_.text = getVisitingCardWrapper.visitedClubId.ToString();

        //VIP
        vip_.text = string.Format("VIP{0}", getVisitingCardWrapper.vistingCard.vipLevel);
        //道具
        item_.text = getVisitingCardWrapper.vistingCard.canUseItemNum.ToString();
        //技能书
        skillBook_.text = getVisitingCardWrapper.vistingCard.canUseSkillBookNum.ToString();

        //星级
        starGroup_.loadStars(getVisitingCardWrapper.vistingCard.qualify.qualifySocre, getVisitingCardWrapper.vistingCard.qualify.qualifyStarNum, 0);

        // Cup icon ids below 1 are raised to 1 before the lookup, so 0 or -3 becomes 1 and the
        // honor room table is queried with an id of at least 1.
        getVisitingCardWrapper.vistingCard.cupIconId = getVisitingCardWrapper.vistingCard.cupIconId < 1 ? 1 : getVisitingCardWrapper.vistingCard.cupIconId;
        PRIVORAHonorRoom honorRoom = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(getVisitingCardWrapper.vistingCard.cupIconId);
        cupsRoomButton_.gameObject.SetActive(true);
        cupImage_.sprite = CMM.current.ui.createSprite<PRIVORAHonorCup>(honorRoom.resId);
        // Also puts the cup sprite on the cup button's own Image component, next to the separate
        // cupImage_.
        if (getVisitingCardWrapper.vistingCard.cupIconId != 0)
        {
            PRIVORAHonorRoom honor = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(getVisitingCardWrapper.vistingCard.cupIconId);
            cupsRoomButton_.GetComponent<Image>().sprite = CMM.current.ui.createSprite<HonorCup>(honor.resId);
        }
        // The single and double rank data are kept so that doubleInfo and the toggles can redraw
        // without another request.
        qualify_ = getVisitingCardWrapper.vistingCard.qualify;
        doubleQualify_ = getVisitingCardWrapper.vistingCard.doubleQualify;

        doubleInfo();

        // The add-friend button shows only for a club that is not yet a friend and is not the
        // player's own.
        addFriendButton_.gameObject.SetActive(getVisitingCardWrapper.vistingCard.isFriend == 0 && !(getVisitingCardWrapper.visitedClubId == DFCGM.current.PRIVORAPlayerClub.id));

        // The model loads in a separate coroutine, so loadDate does not wait for it.
        StartCoroutine(show3D(getVisitingCardWrapper));
    }
    IEnumerator show3D (PRIVORAGetVisitingCardWrapper wrapper)
    {
        //先销毁球员模型

        UIDFCExtend.PRIVORARemoveAllChildren(role3D_);
        // Any previous model is cleared first, and the assistant loads only when the player club
        // accepts this cloth and fashion pair.
        if (DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModelById(wrapper.vistingCard.secretaryClothId, wrapper.vistingCard.secretaryFashionClothId))
        {
            PRIVORAAssistantJerseyFashion fashion = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJerseyById(wrapper.vistingCard.secretaryClothId, wrapper.vistingCard.secretaryFashionClothId, wrapper.vistingCard.clothesState);
            if (fashion != null)
            {
                string path = "Prefabs/PRIVORADressingGirl/" + fashion.modelName;
                string modelName = "";
                // The pool key is the model name plus "(Clone)", the name Unity gives to
                // instantiated copies, while path points at the prefab under the dressing folder.
                modelName = fashion.modelName + "(Clone)";
                //加载模型
                GameObject model = DFCGM.current.DFCobjectPool.pop(modelName, path, role3D_);
                if (model != null)
                {
                    // The popped model is dressed in the card's fashion; a null pop leaves role3D_
                    // empty.
                    model.GetComponent<DFCgirlClothChose>().changeCloth(fashion, 0);
                }
            }
        }
        //3d模型

        yield return null;
    }

    /// <summary>
    /// 重置 名字
    /// </summary>
    /// <param name="str"></param>
    public void resetName(string str)
    {
        name_.text = str;
    }

    /// <summary>
    /// 按双排按钮
    /// </summary>
    private void doubleButton_click ()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Flips between 0 and 1, so 0 becomes 1 and 1 becomes 0.
        isDouble = (isDouble + 1) % 2;
        // Both flags are sent to the server, and the rank panel and bar are redrawn only after it
        // answers without error.
        StartCoroutine(SetVisitingCardFalg());

        // The message reflects the value after the flip.
        string title = isDouble == 0 ? "显示单排信息" : "显示双排信息";
        CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize(title)), 1.5f);
    }
    /// <summary>
    /// 双排显示信息
    /// </summary>
    private void doubleInfo ()
    {
        // isDouble 0 shows the single rank data from qualify_; any other value shows the double
        // rank data from doubleQualify_. Both must have been filled by loadDate first.
        if (isDouble == 0)
        {
            cuptext_.text = qualify_.qualifyName;
            ///选择显示单排时
            selects[4].SetActive(true);
            selects[5].SetActive(false);
            total_.text = DFCI.DFClocalize("单人排位总场数");
            // Total games are win + draw + lose, so 10 + 2 + 3 shows 15.
            totalNumber_.text = (qualify_.qualifyWin + qualify_.qualifyDraw + qualify_.qualifyLose).ToString();
            win_.text = "单人排位胜利场数";
            winNumber_.text = qualify_.qualifyWin.ToString();
            // The best season id is looked up in the score table to show its tier name.
            PRIVORAQualifyScore socre = PRIVORAEntityFactory.create<PRIVORAQualifyScore>(qualify_.qualifyMaxSeason);
            maxSeason_.text = "单人排位最高段位";
            maxSeasonNumber_.text = socre.qualifyingName;
            maxPaiMing_.text = "单人排位最高排名";
            maxPaiMingNumber_.text = qualify_.qualifyMaxRankNum.ToString();

        }
        else
        {
            cuptext_.text = doubleQualify_.qualifyDoubleName;
            ///选择按钮显示双排
            selects[4].SetActive(false);
            selects[5].SetActive(true);
            total_.text = "双人排位总场数";
            totalNumber_.text = (doubleQualify_.doubleRowWin + doubleQualify_.doubleRowDraw + doubleQualify_.doubleRowLose).ToString();
            win_.text = "双人排位胜利场数";
            winNumber_.text = doubleQualify_.doubleRowWin.ToString();
            PRIVORATeamMatchScore socre = PRIVORAEntityFactory.create<PRIVORATeamMatchScore>(doubleQualify_.doubleRowMaxSeason);
            maxSeason_.text = "双人排位最高段位";
            maxSeasonNumber_.text = socre.qualifyingName;
            maxPaiMing_.text = "双人排位最高排名";
            maxPaiMingNumber_.text = doubleQualify_.doubleRowMaxRankNum.ToString();
        }

        // On the player's own card the border comes from the live player club, so a border just
        // changed elsewhere shows up, while the badge id still comes from the card.
        if (clubId_ == DFCGM.current.PRIVORAPlayerClub.id)
        {
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, badgeId_, clubBorderTrans_.transform, PRIVORAMatchType.None, true);
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.loadBorder(clubId_, borderId_, badgeId_, clubBorderTrans_.transform, PRIVORAMatchType.None, true);
        }
    }

    /// <summary>
    /// 显示按钮信息
    /// </summary>
    private void showInfoButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        isShow = !isShow;

        // The info bar switches before the request, while SetVisitingCardFalg redraws the
        // double-rank bar and panel only on success.
        setShowInfo(1);

        StartCoroutine(SetVisitingCardFalg());

        string title = isShow ? "显示名片信息" : "关闭名片信息";
        CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize(title)), 1.5f);

    }

    private void closeClick ()
    {
        // Tells the player club's listeners to refresh their cup display before the board closes.
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("refreshCupShow");
        UIDFCExtend.PRIVORAClose(transform);
    }

    /// <summary>
    /// 控制切换条
    /// </summary>
    /// <param name="index"></param>
    private void setShowInfo(int index)
    {
        // Index 1 drives the info on/off bar from isShow; any other index drives the single/double
        // bar from isDouble.
        if (index == 1)
        {      
            selects[0].SetActive(isShow);
            selects[1].SetActive(!isShow);
        }
        else
        {
            selects[2].SetActive(isDouble == 0);
            selects[3].SetActive(isDouble == 1);
        }
    }

    /// <summary>
    /// 设置显示名片信息
    /// </summary>
    /// <returns></returns>
    IEnumerator SetVisitingCardFalg()
    {
        PRIVORASetVisitingCardFalgWrapper wrapper = new PRIVORASetVisitingCardFalgWrapper();
        // Flag 0 means show, which matches how onLoad and loadDate read it.
        wrapper.visitingCardFalg = isShow == true ? 0 : 1;
        wrapper.doubleFlag = isDouble;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        doubleInfo();
        setShowInfo(2);
    }

    /// <summary>
    /// 奖杯室Button点击
    /// </summary>
    private void cupsRoomButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the honor room for the viewed club, which may not be the player's own.
        CMM.current.ui.show<PRIVORAHonorRoomBoard>("Prefabs/UI/HonorRoom/").onLoad(clubId_);
    }

    /// <summary>
    /// 修改队标
    /// </summary>
    private void changeBadge()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The badge chooser is given the player's own badge list.
        CMM.current.ui.show<PRIVORAClubInfoChooseImg>("Prefabs/UI/ClubInfo/").loadData(DFCGM.current.PRIVORAPlayerClub.badges);
    }

    /// <summary>
    /// 改名
    /// </summary>
    private void changeName()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAClubInfoChangeName>("Prefabs/UI/ClubInfo/");
    }

    /// <summary>
    /// 添加好友
    /// </summary>
    private void addButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(addFriend());
    }

    /// <summary>
    /// Prevents overlapping friend requests from repeated clicks and is cleared on both the error
    /// path and the success path.
    /// </summary>
    private bool b_isClicked = false;
    IEnumerator addFriend()
    {
        // A click made while a request is still in flight is dropped.
        if (b_isClicked)
        {
            yield break;
        }
        b_isClicked = true;
        PRIVORAAddFriendApplyWrapper wrapper = new PRIVORAAddFriendApplyWrapper();
        wrapper.applyClubId = clubId_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }
        wrapper.syncToMemory();
        //提示客户端
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("等待对方同意"), 1.5f);
        b_isClicked = false;
    }
}
