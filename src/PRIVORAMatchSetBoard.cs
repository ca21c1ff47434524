/*
 * Provides the settings board shown during a match, built on the shared settings board. Start
 * registers it as the current set board, wires the close, default, resolution, quit-room and
 * exit-match buttons, and shows the match guide while guide 10100 is not passed. loadData chooses
 * which exit button is visible. A forced quit goes through a confirm board, after which
 * IEexitMatch asks the server to quit the room and then tears down the confirm board, the lineup
 * board and the stay layer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAMatchSetBoard : PRIVORASetBoard {

    [SerializeField]
	protected Button quitRoom;
    [SerializeField]
    protected Button exitMatch;
    [SerializeField]
	protected GameObject guideFX;

    private PRIVORALineupBoard lineupBoard_;
    private bool isClick;

    IEnumerator Start () {

		DFCGM.current.setBoard = this;
        closeBtn_.onClick.AddListener(closeClick);
		defaultButton.onClick.AddListener (onDefault);

        quitRoom.onClick.AddListener(quitRoomCLick);

        exitMatch.onClick.AddListener(exitMatchClick);
        resolutionButton_.onClick.AddListener(onResolutionClick);
	    resolutionButton_.gameObject.SetActive(true);
        onSetShow();
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide10100))
		{
		    CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/").loadData(new int[] {10100});
		}
        yield return null;
    }

    /// <summary>
    /// Hides the guide effect only when it is assigned and currently active.
    /// </summary>
    public void closeGuideFX()
	{
		if (guideFX != null && guideFX.gameObject.activeSelf) {
			guideFX.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// With the default false only the quit-room button shows; in the core game only the exit-match
	/// button shows.
	/// </summary>
	public void loadData(bool isCoreGame = false)
	{
		quitRoom.gameObject.SetActive(!isCoreGame);
        exitMatch.gameObject.SetActive(isCoreGame);
	}

    private void exitMatchClick()
    {
        CMM.current.ui.show<PRIVORAExitGameWarningBoard>("Prefabs/UI/CoreGame/");
        transform.PRIVORAClose();
    }

    public void setLineupBoard(PRIVORALineupBoard lineupBoard)
    {
        this.lineupBoard_ = lineupBoard;
    }

    private void quitRoomCLick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        string content = string.Format("是否强制退赛？");
        var board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize(content));
        // Parenting the confirm board under uiStay means PRIVORARemoveAllChildren in IEexitMatch
        // also clears it.
        board.transform.parent = CMM.current.uiStay.transform;
        board.OnConfirm = () =>
        {
            // ExitRoom is called right after the coroutine starts, without waiting for the
            // server's reply.
            StartCoroutine(IEexitMatch(board));
            GMEManager.current.ExitRoom();
        };
    }

    private IEnumerator IEexitMatch(PRIVORAControllableConfirmBoard board)
    {
        // Repeated confirms are ignored while a quit request is in flight.
        if (isClick)
        {
            yield break;
        }
        isClick = true;
        var wrapper = new DFCforceQuitRoomWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.roomId = DFCGM.current.PRIVORAPlayerClub.roomId;
        yield return StartCoroutine(wrapper.sync());

        // On a server error the same boards are closed and the stay layer is cleared, but memory
        // sync, lineup sync, music and guide are skipped.
        if (wrapper.hasServerError)
        {
            isClick = false;
            board.transform.PRIVORAClose();
            if (lineupBoard_ != null)
            {
                lineupBoard_.transform.PRIVORAClose();
            }
            CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
            yield break;
        }
        wrapper.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.synLineupData();
        board.transform.PRIVORAClose();
        CMM.current.playBackgroudMusic("Audio/Home/community");
        if (lineupBoard_ != null)
        {
            lineupBoard_.transform.PRIVORAClose();
        }
        CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
        // Guide step 1107 is shown only when guide 1106 is passed and guide 1108 is not.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] {1107});
        }
        isClick = false;
    }
}
