/*
 * Runs the guild match result screen. loadData stores the opponent and point values and starts a
 * coroutine. The coroutine fills the team, goal-time, middle and right panels from the
 * FinishSocietyMatchWrapper delivery and shows the win, loss or draw effect. It then waits for the
 * card-exp and output coroutines unless their flags are set. Finally it reveals the confirm button
 * with a scale animation and calls switchBoard. Confirming syncs the wrapper, clears the delivery,
 * shows a loading board and loads the Community scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GuildLeagueResultBoard : MonoBehaviour {
	[SerializeField]
	protected GuildLeagueResultTeamInfo teamAInfo_;
	[SerializeField]
	protected GuildLeagueResultTeamInfo teamBInfo_;
    [SerializeField]
    protected GuildLeagueResultGoalTime goalTime_;
    [SerializeField]
    protected GuildLeagueResultRight rightData_;
	[SerializeField]
	protected GuildLeagueResultMiddle middleData_;
	[SerializeField]
	protected GuildLeagueResultLeft leftData_;
    [SerializeField]
    protected GuildLeagueResultShare share_;
    [SerializeField]
    protected GameObject[] resultImageWordFx_;

	public RectTransform confirmButton_;
    protected OpponentSocietyClub opponentClub_;
	/// <summary>
	/// These values are held until the coroutine passes them to the panels.
	/// </summary>
	private int tempSinglePoint_ = 0;
	private int tempEnemyAreaId_ = 0;

    public bool isFx = false;
    public bool isLoadCardsExpsData_ = false;
    public bool isLoadOutputData_ = false;
    public bool isLoadAnalysisData_ = false;

	void Awake () {
		confirmButton_.GetComponent<Button> ().onClick.AddListener (confirmClick);
	}

	public void loadData(OpponentSocietyClub opponentClub, int singlePoint, int enemyAreaId)
	{
		tempSinglePoint_ = singlePoint;
        opponentClub_ = opponentClub;
		tempEnemyAreaId_ = enemyAreaId;
		StartCoroutine(loadDataByAniamtion());
	}


	IEnumerator loadDataByAniamtion()
	{
		confirmButton_.gameObject.SetActive (false);

		var wrapper = GM.current.getDelivery<FinishSocietyMatchWrapper> ();
		teamAInfo_.loadData (true, opponentClub_, wrapper.ourGoal, CMM.current.user.areaId);
		teamBInfo_.loadData (false, opponentClub_, wrapper.npcGoal, tempEnemyAreaId_);
		goalTime_.loadData (opponentClub_);
        middleData_.loadData(opponentClub_, wrapper);
        rightData_.loadData(wrapper, tempSinglePoint_);

		// The goal difference picks one of three effects: index 0 for a win, 1 for a loss, 2 for a
		// draw. For example, a 2-1 score gives a difference of 1, which shows index 0.
		var deltaGolas = wrapper.ourGoal - wrapper.npcGoal;
		resultImageWordFx_ [0].gameObject.SetActive (deltaGolas > 0);
		resultImageWordFx_ [1].gameObject.SetActive (deltaGolas < 0);
		resultImageWordFx_ [2].gameObject.SetActive (deltaGolas == 0);

		if (!isLoadCardsExpsData_) {
            // Yielding on StartCoroutine waits for the panel coroutine to finish before moving on.
            yield return StartCoroutine(leftData_.IECardsExps());
        }

        if (!isLoadOutputData_) {
            yield return StartCoroutine(rightData_.IEOutput());
        }

        confirmButton_.gameObject.SetActive(true);
        // The button starts at zero scale so that CCScaleTo grows it into view.
        confirmButton_.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1.0f, 0.1f));
        StartCoroutine(switchBoard());
    }

    /// <summary>
    /// The busy flag blocks re-entry during the waits. A call made while another is running ends at
    /// once without toggling.
    /// </summary>
    bool isSwitchBoardBusy = false;
    bool isCardExpsContentShow = true;

    public IEnumerator switchBoard() {
        if (isSwitchBoardBusy) {
            yield break;
        }

        isSwitchBoardBusy = true;

        // Each completed call flips isCardExpsContentShow. The first call starts loading the
        // analysis data in the middle panel.
        if (isCardExpsContentShow) {

            isCardExpsContentShow = false;

            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_) {
                StartCoroutine(middleData_.loadAnalysisData());
            }

            yield return new WaitForSeconds(0.5f);

        } else {

            isCardExpsContentShow = true;

            yield return new WaitForSeconds(0.1f);

            // Both panel coroutines restart only when the output flag is clear.
            if (!isLoadOutputData_) {
                StartCoroutine(leftData_.IECardsExps());
                StartCoroutine(rightData_.IEOutput());
            }

            yield return new WaitForSeconds(0.5f);
            
        }

        isSwitchBoardBusy = false;
    }

    public void confirmClick() {

		StartCoroutine (confirmOK());
		CMM.current.playSoundEffect ("Audio/hitButton");
	}

	public IEnumerator confirmOK() {

        // Waits for the end of the frame before reading the delivery.
        yield return new WaitForEndOfFrame();
		var wrapper = GM.current.getDelivery<FinishSocietyMatchWrapper> ();
        bool isEnd = true;
        if (wrapper.ourGoal <= wrapper.npcGoal) {
            rightData_.closeFX();
        }

		if (wrapper != null) {
			// The wrapper is synced while the delivery is still held, before it is cleared.
			wrapper.syncToMemory();
			GM.current.clearDelivery ();
		}
		if (isEnd) {
            CMM.current.ui.show<LoadingBoard>();
            // The loading board shows for 0.7 seconds before the scene load begins.
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        } else {
            this.transform.CCClose(true);
        }
    }
}
