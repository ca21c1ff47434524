/*
 * Defines Unity UI components for a card/item browser and for chat message entries.
 * PRIVORACardAllItem draws a card, item or coach skill in a grid cell; when clicked, it sends the
 * stored payload to whichever board is its parent. PRIVORACardTogleBoard keeps
 * DFCGM.current.PRIVORAPlayerClub.cardAllChannel in step with the selected tab. The item cell
 * reads that same shared channel to pick what to send and which selection frame to show. The three
 * chat parts fill city-invitation, club-header and double-row invitation rows, and the double-row
 * part can send a join request and react to the server's state code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//それぞれアイテムの情報を表示する為にあるスクリプト。
public class PRIVORACardAllItem : MonoBehaviour {

    [SerializeField] protected Image qualityAvatar_;
    [SerializeField] protected Image itemAvatar_;

    [SerializeField] protected Image redPoint_;

    [SerializeField] protected Button ItemButton_;

    [SerializeField] protected Text nameText_;

    [SerializeField] protected Image propCardImage_;

    [SerializeField] protected Image selectImage_;

    [SerializeField] protected GameObject hideImage_;

    [SerializeField] protected GameObject resetImage_;

    [SerializeField] protected Image qualityBadge_;

    /// <summary>
    /// Index 0 is the normal selection frame and index 1 is the coach-skill frame, so selectItem
    /// needs at least two sprites here.
    /// </summary>
    [SerializeField] protected Sprite[] selects_;

    /// <summary>
    /// Must be assigned before any click, because ItemButton_click calls GetComponent on it to find
    /// out which board owns this cell.
    /// </summary>
    public GameObject parentBoard_;

    private PRIVORACard card_;

    private PRIVORATotalCards tmpTotalCard_;

    protected PRIVORAItem item_;

    protected PRIVORACardSkill coachSkill_;

    /// <summary>
    /// Cleared by the card variant of loadData; the click handler starts lightCardAward only while
    /// this is true.
    /// </summary>
    private bool b_requestServer_;

    private PRIVORACardAllBoard board;
    private PRIVORALineUpFetterDetailBoard fetterDetailBoard;
    private PRIVORATacticsCardRecommendBoard tacticsCardRecommendBoard;

    private bool b_isClicked;

    void Start () {
        // Registered once in Start, so every click goes through ItemButton_click, whichever
        // loadData variant filled the cell.
        ItemButton_.onClick.AddListener(ItemButton_click);
    }

    //topから来たデータの初期化
    [IFix.Core.IDTag(0)]
    public void loadData(PRIVORACard card) {
        // Stores the card for the click handler, then hides the selection frame, prop-card marker,
        // red point and quality badge before drawing the quality frame, icon and name.
        card_ = card;

        selectImage_.gameObject.gameObject.SetActive(false);

        b_requestServer_ = false;

        propCardImage_.gameObject.SetActive(false);

        redPoint_.gameObject.SetActive(false);

        qualityBadge_.transform.parent.gameObject.SetActive(false);
        const int ForceAbilityQuality = 6;
        // The frame sprite comes from the ability computed with the second argument true.
        var ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, ability);

        // The ability is recomputed with the second argument false, and this second value alone
        // decides the tint. For example, if this call returns 6, the frame is tinted gray (RGBA
        // 163, 157, 157, 151 over 255) whatever sprite was chosen above.
        ability = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);

        var Gray = new Color(163.0f / 255.0f, 157.0f / 255.0f, 157.0f / 255.0f, 151.0f / 255.0f);
        if (ability == ForceAbilityQuality)
        {
            qualityAvatar_.color = Gray;
        }
        else {
            qualityAvatar_.color = Color.white;
        }

        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);

        nameText_.text = card.name;

        itemAvatar_.color = Color.white;
        qualityAvatar_.color = ability == ForceAbilityQuality ? Gray : Color.white;
    }

    [IFix.Core.IDTag(1)]
    public void loadData(PRIVORAItem item)
    {
        // Item variant: the frame comes from qualityId and the icon from the item's own type and
        // resId; the quality badge stays hidden.
        item_ = item;

        selectImage_.gameObject.SetActive(false);

        propCardImage_.gameObject.SetActive(false);

        redPoint_.gameObject.SetActive(false);

        qualityBadge_.transform.parent.gameObject.SetActive(false);

        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);

        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        if (item_.type == PRIVORAClassType.PRIVORACoreGameProp) {
            // The item is cast through object so it can be read as a core game prop once its type
            // has been checked.
            PRIVORACoreGameProp prop = (PRIVORACoreGameProp)(object)item;
            // Only goodsType 10 swaps the icon for the card built from prop.transferCard and shows
            // the prop-card marker; any other goodsType keeps the item icon.
            if (prop.goodsType == 10)
            {
                var card = PRIVORAEntityFactory.create<PRIVORACard>(prop.transferCard);
                itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }

        nameText_.text = item.name;
    }

    [IFix.Core.IDTag(2)]
    public void loadData(PRIVORACardSkill coachSkill)
    {
        // Coach-skill variant: this is the only variant that shows the quality badge.
        coachSkill_ = coachSkill;

        selectImage_.gameObject.SetActive(false);

        redPoint_.gameObject.SetActive(false);

        propCardImage_.gameObject.SetActive(false);

        qualityBadge_.transform.parent.gameObject.SetActive(true);

        qualityAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", coachSkill.qualityId);

        itemAvatar_.sprite = CMM.current.ui.createSprite("CoachSkillHeadIcon/", coachSkill.coachResId);

        // The badge uses the same folder as the frame with qualityId offset by 100, so qualityId 3
        // gives frame sprite 3 and badge sprite 103.
        qualityBadge_.sprite = CMM.current.ui.createSprite("CoachSkillQuality/", coachSkill.qualityId + 100);

        nameText_.text = coachSkill.name;
    }

    //選ばれたカードの情報を表示
    private void ItemButton_click() {
        // Parents are checked in a fixed order: fetter detail board, then tactics recommend board,
        // then the card-all board. Only the first match is used for the two tip boards.
        CMM.current.playSoundEffect("Audio/hitButton");

        fetterDetailBoard = parentBoard_.GetComponent<PRIVORALineUpFetterDetailBoard>();
        if (fetterDetailBoard != null)
        {
            // Reads card_, so this path expects the cell to have been filled by the card variant
            // of loadData; the tip is parented under the fetter board.
            CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", fetterDetailBoard.transform).loadData(card_, card_.newAbilityValue, DFCGM.current.PRIVORAPlayerClub.fetterOpen, true);
            return;
        }

        tacticsCardRecommendBoard = parentBoard_.GetComponent<PRIVORATacticsCardRecommendBoard>();
        if (tacticsCardRecommendBoard != null)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", tacticsCardRecommendBoard.transform).loadData(card_, card_.newAbilityValue, DFCGM.current.PRIVORAPlayerClub.fetterOpen, true);
            return;
        }

        board = parentBoard_.GetComponent<PRIVORACardAllBoard>();
        if (board != null)
        {
            // The click flag is set on the board before loadData, so the board already sees it
            // while loading.
            board.setIsItemButtonClick(true);
            // The shared channel decides which stored payload goes to the board. ToggleCard and
            // ToggleFetter both pass card_, and any other channel passes nothing.
            switch (DFCGM.current.PRIVORAPlayerClub.cardAllChannel) {
                case PRIVORACardAllChannel.ToggleCard:
                    board.loadData(card_, this);
                    break;
                case PRIVORACardAllChannel.ToggleArmor:
                case PRIVORACardAllChannel.ToggleProp:
                case PRIVORACardAllChannel.ToggleSkillBook:
                    board.loadData(item_, this);
                    break;
                case PRIVORACardAllChannel.ToggleCoachSkill:
                    board.loadData(coachSkill_, this);
                    break;
                case PRIVORACardAllChannel.ToggleFetter:
                    board.loadData(card_, this);
                    break;
                default:
                    break;
            }
        }

        // This is only reached when the parent is a PRIVORACardAllBoard or none of the three boards,
        // because the tip branches return before it.
        if (tmpTotalCard_ != null && tmpTotalCard_.state == 0 && b_requestServer_)
        {
            // The coroutine waits until the end of the current frame and then ends.
            StartCoroutine(lightCardAward());
        }
    }

    public void selectItem(bool show) {
        // The frame sprite is picked from the current channel before visibility changes, so a
        // shown frame always matches the active tab.
        if (DFCGM.current.PRIVORAPlayerClub.cardAllChannel == PRIVORACardAllChannel.ToggleCoachSkill)
        {
            selectImage_.sprite = selects_[1];
        }
        else
        {
            selectImage_.sprite = selects_[0];
        }
        selectImage_.gameObject.SetActive(show);
    }

    public void Owned(bool state) {
        // Owned(false) shows the hide overlay and Owned(true) hides it.
        hideImage_.SetActive(!state);
    }

    public void Reset(bool state) {
        resetImage_.SetActive(state);
    }

    IEnumerator lightCardAward() {
        // Yields once until the end of the frame and then finishes.
        yield return new WaitForEndOfFrame();
    }
}


/// <summary>
/// Relies on toggleTabs_, selectToggleTabs_ and OnToggleClick from the PRIVORAToggleTabs base
/// class.
/// </summary>
public class PRIVORACardTogleBoard : PRIVORAToggleTabs
{
      /// <summary>
      /// Text size for the selected tab; OnToggleClick sets deselected tabs to 20.
      /// </summary>
      int  fontSize = 26;
    
    void Start()
    {

        // Tab index 5 is shown only when fetters are open, so toggleTabs_ needs at least six
        // entries. Each Start also resets the shared channel to ToggleCard and selects that tab.
        toggleTabs_[5].gameObject.SetActive (DFCGM.current.PRIVORAPlayerClub.fetterOpen);
        DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleCard;
        SetDefaultToggle(DFCGM.current.PRIVORAPlayerClub.cardAllChannel);
       
    }

    public virtual  void  LoadData(bool Init = false)
    {
        // Asks the nearest parent PRIVORACardAllBoard to refresh its buttons after a tab change.
        GetComponentInParent<PRIVORACardAllBoard>().IESetBtnActive();
    }
    
    protected void SetDefaultToggle(PRIVORACardAllChannel chatChannel)
    {
        var defaultToggle = GetToggle(chatChannel);
      
        ChangeToggleState(defaultToggle);
    }

    protected void ChangeToggleState(Toggle toggle)
    {
        // GetToggle returns null when no tab name matches, and then nothing changes.
        if (toggle == null) return;

        // A tab that is already on is refreshed and enlarged directly. Otherwise the current tab
        // is switched off and this one switched on, and the refresh is left to whatever handles
        // the toggles' change events.
        if (toggle.isOn)
        {
            LoadData();
            var text = toggle.gameObject.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.fontSize = fontSize;
            }
        }
        else
        {
            selectToggleTabs_.isOn = false;
            toggle.isOn = true;
        }

    }

    protected Toggle GetToggle(PRIVORACardAllChannel getState)
    {
        // Linear scan that returns the first tab whose parsed name equals the requested channel,
        // or null.
        for (int i = 0; i < toggleTabs_.Length; i++)
        {
            // Each tab's GameObject name must match a PRIVORACardAllChannel member name exactly.
            // Enum.Parse throws for any other name, so renaming a tab in the prefab breaks this
            // lookup.
            var channel = (PRIVORACardAllChannel)Enum.Parse(typeof(PRIVORACardAllChannel), toggleTabs_[i].name);
            if (channel == getState)
            {
                return toggleTabs_[i];
            }
        }
        return null;
    }
    protected override void OnToggleClick(Toggle toggle, bool isOn)
    {
        // Clicking the tab that is already selected is ignored, so it neither replays the sound
        // nor reloads.
        if (selectToggleTabs_ == toggle && isOn)
        {
            return;
        }
       
        var text = toggle.gameObject.GetComponentInChildren<Text>();
        if (text != null) { text.fontSize = isOn ? fontSize : 20; }
        base.OnToggleClick(toggle, isOn);
        CMM.current.playSoundEffect("Audio/hitButton");
        // Off events stop after resizing and sound; only the tab being switched on writes the
        // shared channel.
        if (!isOn) return;
        var channel = (PRIVORACardAllChannel)Enum.Parse(typeof(PRIVORACardAllChannel), toggle.name);
        // Every case copies the parsed channel into the club; the fetter case also runs guide
        // steps.
        switch (channel)
        {
            case PRIVORACardAllChannel.ToggleCard:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleCard;
                break;
            case PRIVORACardAllChannel.ToggleArmor:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleArmor;
                break;
            case PRIVORACardAllChannel.ToggleProp:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleProp;
                break;
            case PRIVORACardAllChannel.ToggleSkillBook:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleSkillBook;
                break;
            case PRIVORACardAllChannel.ToggleCoachSkill:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleCoachSkill;
                break;
            case PRIVORACardAllChannel.ToggleFetter:
                DFCGM.current.PRIVORAPlayerClub.cardAllChannel = PRIVORACardAllChannel.ToggleFetter;
                    // If guide step 10303 has not been passed while fetters are open, all children
                    // under the stay UI layer are removed.
                    if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10303) && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
                    {
                        UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
                    }
                    // If guide step 10304 has not been passed while fetters are open, the guide
                    // speak board opens with that single step id.
                    if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10304) && DFCGM.current.PRIVORAPlayerClub.fetterOpen)
                    {
                        var board = CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
                        board.loadData(new int[] { 10304 });
                    }
                break;
        }
        // The refresh runs after the channel is stored, so the parent board reads the new channel.
        LoadData(false);

    }
}


public class PRIVORAChatBigCityPart : MonoBehaviour
{
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Image avter_;
    [SerializeField]
    protected Text msg_;
    [SerializeField]
    protected Button btnItem_;

    protected float addY = 30;

    void Start()
    {
        btnItem_.onClick.AddListener(OnItemClick);
    }

    public void LoadCity(PRIVORAChatCityMsg chatCityMsg, PRIVORAChatClubMsg chatClubMsg)
    {
        // The title puts the city name into a fixed template.
        name_.text = string.Format("{0}邀请赛", chatCityMsg.cityName);

        avter_.sprite = CMM.current.ui.createSprite<PRIVORACityIcons>(chatCityMsg.resId);

        string rank;
        // Ranks 1 and 2 get their own labels; every other rank, including 0 or negatives, gets the
        // third label.
        if (chatCityMsg.rank == 1)
        {
            rank = "冠军";
        }
        else if (chatCityMsg.rank == 2)
        {
            rank = "亚军";
        }
        else
        {
            rank = "季军";
        }

        // The message combines the city name, the rank label and num.
        var tmpMsg = string.Format("大杀四方！{0}邀请赛中获得{1}大奖{2}钻！", chatCityMsg.cityName, rank, chatCityMsg.num);
        msg_.text = tmpMsg;
    }

    public float AutoHeight
    {
        get
        {
            // Row height plus a fixed 30-unit margin; for example, a 120-unit rect reports 150.
            var retVal = GetComponent<RectTransform>().sizeDelta.y + addY;
            return retVal;
        }
    }

    private void OnItemClick ()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Every click opens the city match list, whatever message this row holds.
        CMM.current.ui.showPRIVORAScale<PRIVORACityMatchListBoard>("Prefabs/UI/CityMatch/");
    }
}

public class PRIVORAChatBigClubPart : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text clubName_;

    [SerializeField]
    protected Image president_;

    [SerializeField] protected Sprite[] presidentSprites_;

    [SerializeField]
    protected GameObject worldRank_;
    
    [SerializeField]
    protected Text worldRankText_;

    [SerializeField]
    protected Image vip_;

    [SerializeField]
    protected Image feedback_;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    protected float minHight = 50;

    public void LoadData(PRIVORAChatData data)
    {
        // The border container is emptied first, so calling LoadData again does not stack borders.
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_);
        var wrapper = DFCGM.current.PRIVORAPlayerClub.loadBorder(data.chatClubMsg.clubId, data.chatClubMsg.clubBorderId, data.chatClubMsg.clubBadgeId, clubBorderTrans_,PRIVORAMatchType.None, true, 1.0f, 1.0f);
        // loadBorder can return null; club info is shown only when a wrapper comes back.
        if (wrapper != null)
        {
            wrapper.ShowClubInfo(data.chatClubMsg.clubId);
        }

        
        clubName_.text = data.getClubName();
        // The rank widget is optional on the prefab and is filled only when assigned.
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(data.chatClubMsg.clubId);
        }

        // The president icon appears only in the Union channel with a privilege id above 0; the
        // same condition guards the sprite choice.
        president_.gameObject.SetActive((data.chatChannel == PRIVORAChatChannel.Union &&  data.chatClubMsg.societyPrivilegeId > 0));
        if (data.chatChannel == PRIVORAChatChannel.Union && data.chatClubMsg.societyPrivilegeId > 0)
        {
            // The privilege id is capped at the sprite count and then used one-based. With 3
            // sprites, id 5 becomes 3 and selects presidentSprites_[2], while id 2 selects
            // presidentSprites_[1].
            var index =(int)( (int)data.chatClubMsg.societyPrivilegeId > presidentSprites_.Length ? (PRIVORASocietyPrivilege)presidentSprites_.Length : data.chatClubMsg.societyPrivilegeId);
            president_.sprite = presidentSprites_[index - 1];
        }

        // The rank marker and text are hidden for ranks of 0 or less, but the text is still set.
        worldRank_.SetActive((data.chatClubMsg.worldRank > 0));
        worldRankText_.gameObject.SetActive((data.chatClubMsg.worldRank > 0));
        worldRankText_.text = data.chatClubMsg.worldRank.ToString();

        // The VIP sprite is assigned even at level 0, where the icon stays hidden.
        vip_.gameObject.SetActive((data.chatClubMsg.clubVipLevel > 0));
        vip_.sprite = CMM.current.ui.createSprite<DFCVIPLevel>(data.chatClubMsg.clubVipLevel);

        // Feedback shows only when isFeedback is exactly 1.
        feedback_.gameObject.SetActive(data.chatClubMsg.isFeedback == 1);
    }
}




public class PRIVORAChatBigDoubleRowPart : MonoBehaviour
{
    [SerializeField]
    protected Text clubName_;

    [SerializeField]
    protected Text scoreTxt_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected Button joinBtn_;

    [SerializeField]
    protected Image titleImage_;

    [SerializeField]
    protected Sprite[] titleSroite;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    private PRIVORAChatDoubleRowMsg msg_;

    protected float addY = 30;

    void Start()
    {
        joinBtn_.onClick.AddListener(SendJoinClick);
    }

    public void LoadDoubleRow(PRIVORAChatData data)
    {
        // Stores the message for SendJoinClick and SendApplyMsg, so this must run before the join
        // button is used.
        msg_ = data.chatDoubleRowMsg;

        // The border uses the double-row qualify border in place of the club border id.
        var wrapper = DFCGM.current.PRIVORAPlayerClub.loadBorder(data.chatClubMsg.clubId, data.chatDoubleRowMsg.doubleQualifyBorder, data.chatClubMsg.clubBadgeId, clubBorderTrans_, PRIVORAMatchType.None,false,0.5f,1f);
     

        clubName_.text = data.getClubName();
        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(data.chatClubMsg.clubId);
        }

        // The score is shown as the team level that getDoubleRowTeamLevel derives from
        // doubleRowScore.
        scoreTxt_.text = string.Format("{0}", DFCGM.current.PRIVORAPlayerClub.getDoubleRowTeamLevel(msg_.doubleRowScore));
        // The DoubleRow match type uses title sprite 0; any other type uses sprite 1.
        if (data.chatDoubleRowMsg.matchType == PRIVORAGameMatchType.DoubleRow)
        {
            titleImage_.sprite = titleSroite[0];
        }
        else
        {
            titleImage_.sprite = titleSroite[1];
        }

    }

    private void SendJoinClick()
    {

        // The local checks run in order, qualification first and then any ranking already waiting;
        // either one shows a message and stops before any request.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualified(msg_.doubleRowScore))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("段位不符合"),1.5f);
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            return;
        }
        StartCoroutine(SendApplyMsg());
    }

    protected IEnumerator SendApplyMsg()
    {
        // The wrapper carries only the team id, and the coroutine waits for its sync to finish.
        var tmpWrapper = new PRIVORADoubleRowJoinTeamWrapper();
        tmpWrapper.doubleRowTeamId = msg_.doubleRowTeamId;
        yield return StartCoroutine(tmpWrapper.sync());
        // On a server error the coroutine ends without touching memory or showing anything.
        if (tmpWrapper.hasServerError)
        {
            yield break;
        }
        tmpWrapper.syncToMemory();

        // State 0 opens the double-row board with the returned team info; 1, 2, 3, -2 and -3 show
        // their messages; any other state does nothing.
        switch (tmpWrapper.state)
        {
            case 0:
                CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/").loadData(tmpWrapper.doubleRowTeamInfo);
                break;
            case 1:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("段位不符合"), 1.5f);
                break;
            case 2:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("房间已满"), 1.5f);
                break;
            case 3:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("房间已关闭"), 1.5f);
                break;
            case -2:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已在队伍中"), 1.5f);
                break;
            case -3:
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已在比赛房间中"), 1.5f);
                break;

        }
    }

    public float AutoHeight
    {
        get
        {
            // Same rule as the city row: rect height plus a 30-unit margin.
            var retVal = GetComponent<RectTransform>().sizeDelta.y + addY;
            return retVal;
        }
    }
}
