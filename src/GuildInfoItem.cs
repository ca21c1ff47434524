/*
 * Fills one guild row from a Society record and lets the player act on it through three server
 * requests: ShenqingBUtton_ sends an application, JiaruButton_ joins directly, and
 * InviteJoinButton_ accepts a recommendation. loadData chooses the visible button from
 * isRecommend, isApproval and the member count, and sets flagOfClick from
 * GM.current.playerClub.applySocietyInfos. Each click starts a coroutine that syncs a wrapper,
 * stops on a server error, and otherwise calls syncToMemory before updating the row or closing
 * boardParent_ and opening GuildInfoBoard. Click handlers and OnEnable read society_, so loadData
 * must have run first.
 */
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildInfoItem : CCMaskBehaviour
{
    [SerializeField]
    protected Image    LianMengAvatar_;
    [SerializeField]
    protected Text    IDText_;
    [SerializeField]
    protected Text GuildNameText_;
    [SerializeField]
    protected Text MemberNumText_;
    [SerializeField]
    protected Text LeaguePointsText_;
    [SerializeField]
    protected Button ShenqingBUtton_;
    [SerializeField]
    protected Button JiaruButton_;
    [SerializeField]
    protected Button InviteJoinButton_;
    [SerializeField]
    protected Button BtnWatch_;
   [SerializeField]
   protected GameObject RecommendFx; 
    /// <summary>
    /// Last guild given to loadData; OnEnable reloads it and every click handler reads its id.
    /// </summary>
    protected Society society_;

    /// <summary>
    /// Closed by the join and invite coroutines on success; it is not assigned in this class.
    /// </summary>
    public Transform boardParent_;
    // Use this for initialization
    void Start()
    {
        ShenqingBUtton_.onClick.AddListener (OnShenQingClick);
        JiaruButton_.onClick.AddListener(OnJiaruClick);
        BtnWatch_.onClick.AddListener(OnWatchClick);
        InviteJoinButton_.onClick.AddListener(InviteJoinClick);
    }

    void OnEnable()
    {
        // The shared flag is cleared before reloading, so among rows enabled together only the
        // first that sees it reloads.
        if (GM.current.playerClub.socieryNeedRefresh && society_ != null) {
            GM.current.playerClub.socieryNeedRefresh = false;
            loadData (society_);
        }
    }

    protected void OnWatchClick()
    {
        GuildBaseInfoBoard baseInfoBoard_ = UIExtend.CCFindInParents<GuildBaseInfoBoard>(transform);
        GuildOtherInfoBoard board;
        // Under a GuildBaseInfoBoard the detail board opens beneath that board's transform;
        // otherwise show is called without a parent.
        if (baseInfoBoard_ != null) {
            board = CMM.current.ui.show<GuildOtherInfoBoard>(baseInfoBoard_.transform);
        } else {
            board = CMM.current.ui.show<GuildOtherInfoBoard>();
        }
        board.LoadData (society_.id);
    }
    public void loadData(Society society)
    {
        // A null argument keeps the stored guild, so loadData(null) just redraws it.
        if (society != null) {
            society_ = society;
        }
        GuildNameText_.text = society_.name;
        MemberNumText_.text = string.Format("{0}/{1}", society_.curPlayersCount, society_.maxPlayersCount);
        LeaguePointsText_.text = society_.leaguePoints.ToString();
        LianMengAvatar_.sprite = CMM.current.ui.createSprite<SocietyIcons>(society_.supportClubId);
        // Any pending application to this guild marks the entry as applied; flagOfClick and the
        // apply label are reset first, so a reused entry does not keep the previous guild's state.
        flagOfClick = true;
        Text shenqingText = ShenqingBUtton_.GetComponentInChildren<Text>(true);
        if (shenqingLabel_ == null)
            shenqingLabel_ = shenqingText.text;
        shenqingText.text = shenqingLabel_;
        for (int i = 0, iMax = GM.current.playerClub.applySocietyInfos.Length; i < iMax; ++i) {
           if (GM.current.playerClub.applySocietyInfos[i].societyId == society_.id)
              flagOfClick = false;       
        }

        // Recommended guilds show only InviteJoinButton_, and only while not full (30/30 hides
        // it); RecommendFx is switched on when it shows.
        if (society_.isRecommend == 1) {
            ShenqingBUtton_.gameObject.SetActive (false);
            JiaruButton_.gameObject.SetActive (false);
            InviteJoinButton_.gameObject.SetActive (society_.curPlayersCount < society_.maxPlayersCount);
           if(InviteJoinButton_.gameObject.activeSelf)
           RecommendFx.SetActive(true);
        } else {
           InviteJoinButton_.gameObject.SetActive (false);
            // isApproval 1 shows ShenqingBUtton_, 2 shows JiaruButton_; any other value, or a full
            // guild, shows neither.
            ShenqingBUtton_.gameObject.SetActive (society_.isApproval == 1 && 
            society_.curPlayersCount < society_.maxPlayersCount);
            
            JiaruButton_.gameObject.SetActive (society_.isApproval == 2 && 
            society_.curPlayersCount < society_.maxPlayersCount);
           if(!flagOfClick && ShenqingBUtton_.gameObject.activeSelf)
           ShenqingBUtton_.GetComponentInChildren<Text>().text = "已申请";
        }
    }

   private bool flagOfClick = true;
   private string shenqingLabel_;
    protected void OnShenQingClick()
    {
       // After an application, a press only plays the warning sound and shows a 1.5 second
       // message; no request is sent.
       if(flagOfClick)
       {
        CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine (SendApplyMsg ());
       }
       else
       {
          CMM.current.playSoundEffect("Audio/waringEffect");
          CMM.current.ui.showSingletonMessage(l.localize("已经申请过了！"), 1.5f);
       }
    }

    protected void OnJiaruClick()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine (SendJoinMsg ());
    }

    protected IEnumerator SendApplyMsg()
    {
        ApplyForSocietyWrapper wrapper = new ApplyForSocietyWrapper ();
        wrapper.societyId = society_.id;
        yield return StartCoroutine (wrapper.sync ());
        // On a server error flagOfClick stays true, so the player can press again.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory ();
        flagOfClick = false;
       ShenqingBUtton_.GetComponentInChildren<Text>().text = "已申请";
        yield return new WaitForEndOfFrame ();
    }

    protected IEnumerator SendJoinMsg()
    {
        JoinSocietyWrapper wrapper = new JoinSocietyWrapper ();
        wrapper.societyId = society_.id;
        yield return StartCoroutine (wrapper.sync ());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory ();
        UIExtend.CCClose(boardParent_,true);
        CMM.current.ui.show<GuildInfoBoard>().Show (GuildGoto.GuildInfo);
		// Area id, channel name and society id joined with "="; area 3 and society 42 give
		// "3=Union=42". societyId is read after syncToMemory has run.
		string channelId = GM.current.playerClub.getAreaId() + "=" + ChatChannel.Union.ToString() + "=" + GM.current.playerClub.societyId;
        GM.current.im.addChat(new ChatData(){message = string.Format("欢迎{0}加入公会!", GM.current.playerClub.name), userNickName = GM.current.playerClub.name, channel = ChatChannel.Union, channelId = channelId}, false);
        GM.current.im.loginUnion();
        yield return new WaitForEndOfFrame ();
    }

   protected void InviteJoinClick()
   {
     CMM.current.playSoundEffect ("Audio/hitButton");
       StartCoroutine(InviteJoin());
   }

	protected IEnumerator InviteJoin()
    {
		AgreeInviteWrapper wrapper = new AgreeInviteWrapper ();
		// Sends the player's club id with the guild's id; on success it closes and reopens like
		// SendJoinMsg but adds no chat message.
		wrapper.clubId = GM.current.playerClub.id;
		wrapper.societyId = society_.id;
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory ();
        UIExtend.CCClose(boardParent_,true);
		CMM.current.ui.show<GuildInfoBoard>().Show (GuildGoto.GuildInfo);
		yield return new WaitForEndOfFrame ();
    }
}
