/*
 * One club's row in the lineup ranking. loadData writes the name, score, rank, own, enemy and
 * eliminated markers, and border. In double-row matches it shows tactician currency and offline
 * state instead. Clicking the row fetches that club's lineup and opens a rank lineup board;
 * clicking the icon fetches the visiting-card flag and opens a share board or shows a message. The
 * shared isBtnClcik flag stops either click while a request runs, and boards open under the
 * nearest ancestor lineup board when there is one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORALineupRankPlayerInfo : MonoBehaviour {

    [SerializeField] protected Text nameTxt;
    [SerializeField] protected Text scoreTxt;
    [SerializeField] protected Text rankTxt;
    [SerializeField] protected Image noBgImg;
    [SerializeField] protected Image stateSelfImg;
    [SerializeField] protected Image stateEnemyImg;

    [SerializeField] protected Button clubInfoBtn;
    [SerializeField] protected GameObject outObj;

    [SerializeField] protected GameObject offLineObj;
    [SerializeField] protected Transform clubBorderTrans_;

    /// <summary>
    /// Index 0 is used in the small-match stage and index 1 otherwise, so the array needs at least
    /// two sprites.
    /// </summary>
    [SerializeField] protected Sprite[] enemySprite;

    private PRIVORARankClubInfo clubInfo_;
    private PRIVORALineupBoard lineupBoard_;
    [SerializeField] protected Button iconBtn;
    [SerializeField] protected Image selfStar;
    [SerializeField] protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

	/// <summary>
	/// Set while a request from either click coroutine is running. It is cleared both on success
	/// and on server error.
	/// </summary>
	private bool isBtnClcik = false;
  
    private void Start()
    {
        clubInfoBtn.onClick.AddListener(clubInfoClick);
        iconBtn.onClick.AddListener(iconClick);
    }

    public void loadData(PRIVORARankClubInfo clubInfo, bool isDouble = false)
    {
        clubInfo_ = clubInfo;

        nameTxt.text = clubInfo.name;

        if (oneOnOneRankInfo_ != null)
            oneOnOneRankInfo_.LoadRankData(clubInfo.clubId);

		// With isDouble the score is shown as a bare number; otherwise it follows a fixed points
		// label.
		if (isDouble) {
			scoreTxt.text = string.Format ("{0}", clubInfo.score);
		} else {
			scoreTxt.text = string.Format("积分：{0}", clubInfo.score);
		}
            
        rankTxt.text = string.Format("{0}", clubInfo.rank);
        stateSelfImg.gameObject.SetActive(clubInfo.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        selfStar.gameObject.SetActive(clubInfo.clubId == DFCGM.current.PRIVORAPlayerClub.id);
        stateEnemyImg.sprite = DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_MATCH ? enemySprite[0] : enemySprite[1];
        stateEnemyImg.gameObject.SetActive(clubInfo.isEnemy == 1);
        noBgImg.gameObject.SetActive(!(clubInfo.clubId == DFCGM.current.PRIVORAPlayerClub.id));
        
        UIDFCExtend.PRIVORARemoveAllChildren(clubBorderTrans_);
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clubInfo.clubId, clubInfo.borderId, clubInfo.badgeId, clubBorderTrans_);

        // An eliminated club shows the out marker and keeps its score but hides the self, enemy
        // and background markers set above. This block must therefore run after those lines.
        if (clubInfo.dieOut == 1)
        {
            outObj.gameObject.SetActive(true);
            stateSelfImg.gameObject.SetActive(false);
            stateEnemyImg.gameObject.SetActive(false);
            scoreTxt.gameObject.SetActive(true);// 出局仍显示积分
            noBgImg.gameObject.SetActive(false);
        }

        // In double-row matches the rank text is overwritten with tactician currency. The self
        // marker is reset to mean teammate rather than own club, replacing the value set above.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            rankTxt.text = clubInfo.tacticianCurrency.ToString();

            if(offLineObj != null)
                offLineObj.SetActive(clubInfo.offLine == 1);

            if (clubInfo.isTeam == 1 && clubInfo.offLine == 1)
                GMEManager.current.ExitRoom();

            stateSelfImg.gameObject.SetActive(clubInfo.isTeam == 1);
        }

        // Looked up on each load. It is null when no ancestor is a lineup board, and the click
        // handlers then open their boards without a parent transform.
        lineupBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
    }

    private void clubInfoClick()
    {
		if (isBtnClcik)
			return;
			
        StartCoroutine(IEClubInfo());
    }

    /// <summary>
    /// Sends the current match type and this club's id. On success it stores the response and loads
    /// its matchClub into the newly shown board.
    /// </summary>
    IEnumerator IEClubInfo()
    {
        //播放音效
        CMM.current.playSoundEffect("Audio/hitButton");
		isBtnClcik = true;

        var wrapper = new PRIVORARankLineupDataWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.opponentClubId = clubInfo_.clubId;

        yield return StartCoroutine(wrapper.sync());

        // Clearing the flag lets the row be clicked again; no board opens.
        if (wrapper.hasServerError == true)
        {
			isBtnClcik = false;
            yield break;
        }

        wrapper.syncToMemory();

        PRIVORARankLineupBoard board;

        if (lineupBoard_ != null)
        {
            board = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/", lineupBoard_.transform);
        }
        else
        {
            board = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
        }

        board.hideBackward = false;

        board.loadData(wrapper.matchClub, true);

		isBtnClcik = false;
    }

    /// <summary>
    /// 打开名片
    /// </summary>
    private void iconClick()
    {
		if (isBtnClcik)
			return;
			
        //播放音效
        CMM.current.playSoundEffect("Audio/hitButton");

        StartCoroutine(showInfo());
    }

    IEnumerator showInfo()
    {
		isBtnClcik = true;

        var wrapper = new PRIVORAGetVisitingCardFalgWrapper();

        // A mirror club id above zero replaces the club id both for the card request and for the
        // share board.
        if (clubInfo_.mirrorClubId > 0)
        {
            wrapper.visitedClubId = clubInfo_.mirrorClubId;
        }
        else
        {
            wrapper.visitedClubId = clubInfo_.clubId;
        }

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError == true)
        {
			isBtnClcik = false;
            yield break;
        }
        wrapper.syncToMemory();

        // Your own card always opens; other clubs only when the server reports their card flag as
        // 0.
        if (wrapper.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == clubInfo_.clubId)
        {
            PRIVORAShareBoard board;
            if (lineupBoard_ != null)
            {
                board = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/", lineupBoard_.transform);
            }
            else
            {
                board = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
            }
            board.hideBackward = false;
            if (clubInfo_.mirrorClubId > 0)
            {
                board.onLoad(clubInfo_.mirrorClubId,wrapper.visitCardFlag, wrapper.doubleFlag);
            }
            else
            {
                board.onLoad(clubInfo_.clubId, wrapper.visitCardFlag, wrapper.doubleFlag);
            }

        }
        else
        {
            //提示对方开启名片
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }
		isBtnClcik = false;
    }

    /// <summary>
    /// Holds the chat bubble currently shown on this row. A new message closes the old one first,
    /// so only one is shown at a time.
    /// </summary>
    PRIVORALineupRankPlayerInfoChat charBoard;

    /// <summary>
    /// 显示聊天信息
    /// </summary>
    public void loadChatData(PRIVORAChatData chatData)
    {
        // Team-channel messages only appear on teammate rows. loadData must have run first because
        // clubInfo_ is read here.
        if (chatData.chatChannel == PRIVORAChatChannel.DoubleRowTeam && clubInfo_.isTeam != 1)
            return;

        if (charBoard != null)
        {
            UIDFCExtend.PRIVORAClose(charBoard.transform, false);
        }

        charBoard = CMM.current.ui.show<PRIVORALineupRankPlayerInfoChat>("Prefabs/UI/Chat/", transform);
        charBoard.loadData(chatData);
    }
}
