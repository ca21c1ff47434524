/*
 * Shows one daily task as a row with its icon, title, description, progress, up to two reward
 * slots and an optional integral slot. The row also picks which of the claim, disabled-claim and
 * go-to buttons are visible from the task state and gotoType. Awake wires the buttons, and
 * loadData must run before any press, because click and goToClick read the stored task. A claim
 * sends the reward request in a coroutine and then opens a confirm board listing the item group.
 * goToClick opens whichever screen matches the task's gotoType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORATaskDailyAwardItem : PRIVORAMaskBehaviour
{
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Button successButton_;
	[SerializeField]
	protected Button successNotOKButton_;
	[SerializeField]
	protected Text titleText_;
	[SerializeField]
	protected Text dailyTaskDescriptionText_;
	[SerializeField]
	protected Text progressText_;
	[SerializeField]
	protected Button goToButton_;
	[SerializeField]
	protected Text text_;
	[SerializeField]
	protected Text rewardGroupText1_;
	[SerializeField]
	protected Image rewardGroupImage1_;
	[SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem1_;

	[SerializeField]
	protected Text rewardGroupText2_;
	[SerializeField]
	protected Image rewardGroupImage2_;
	[SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem2_;

	[SerializeField]
	protected Text rewardGroupText3_;
	[SerializeField]
	protected PRIVORATaskAwardItem taskAwardItem3_;

	[SerializeField]
	protected Text unreachedText_;
	[SerializeField]
	protected Image mask_;
    [SerializeField]
    protected Image bgBorder1_;
    [SerializeField]
    protected Image bgBorder2_;
    [SerializeField]
    protected Image taskNewImage_;
    [SerializeField]
    protected GameObject fx_;
    /// <summary>
    /// Set only by loadData. Both button handlers read it without a null check first.
    /// </summary>
    protected PRIVORAAsyncTaskDaily taskDaily_;
	[PRIVORAAsyncResponse]
	protected PRIVORAPlayerClubData playerClubData_;

	/// <summary>
	/// Hides text_ and the second and third reward slots until loadData turns them on. Both claim
	/// buttons share click, so a press on the disabled-looking one still goes through the state
	/// check there.
	/// </summary>
	void Awake()
	{
        text_.gameObject.SetActive(false);
		rewardGroupText2_.transform.parent.gameObject.SetActive(false);
		rewardGroupText3_.transform.parent.gameObject.SetActive(false);
		goToButton_.onClick.AddListener(goToClick);
		successButton_.onClick.AddListener(click);
		successNotOKButton_.onClick.AddListener(click);
	}

	/// <summary>
	/// Blocks a second reward request while one is pending. It is cleared on server error and after
	/// the confirm board opens.
	/// </summary>
	private bool isClicked = false;

    public void loadData(PRIVORAAsyncTaskDaily taskDaily, bool isShowJiFen)
	{
        // Both borders are reset to hidden on every load, so a row that is loaded again does not
        // keep the previous task's borders.
        bgBorder1_.gameObject.SetActive(false);
        bgBorder2_.gameObject.SetActive(false);
		this.taskDaily_ = taskDaily;
		itemAvatar_.sprite = CMM.current.ui.createSprite ("Task/", taskDaily.taskDailyTabs.resId);
		titleText_.text = taskDaily.taskDailyTabs.name;
		dailyTaskDescriptionText_.text = taskDaily.taskDailyTabs.memo;
		progressText_.text = string.Format (DFCI.DFClocalize ("{0} / {1}"), taskDaily.progress, taskDaily.taskDailyTabs.rateAdvance);
        
		// Rewarded shows the done text with the mask. Completed shows the claim button with the
		// mask. Any other state shows progress and the go-to button.
		if (taskDaily.state == PRIVORATaskDailyState.Rewarded) {
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			successButton_.gameObject.SetActive (false);
			text_.gameObject.SetActive (true);
			mask_.gameObject.SetActive (true);
		} else if (taskDaily.state == PRIVORATaskDailyState.Completed) {
			progressText_.gameObject.SetActive (false);
			goToButton_.gameObject.SetActive (false);
			successButton_.gameObject.SetActive (true);
			mask_.gameObject.SetActive (true);
		} else {
			progressText_.gameObject.SetActive (true);
			goToButton_.gameObject.SetActive (true);
			successButton_.gameObject.SetActive (false);
			text_.gameObject.SetActive (false);
			mask_.gameObject.SetActive (false);
		}


		// Tasks with gotoType 0 have no go-to button. For example, gotoType 0 while in progress
		// shows the progress text and successNotOKButton_, and pressing that button only shows the
		// tip from click.
		successNotOKButton_.gameObject.SetActive (false);
		if (taskDaily.taskDailyTabs.gotoType == 0 && taskDaily.state == PRIVORATaskDailyState.Completed) {
			goToButton_.gameObject.SetActive (false);
		} else if (taskDaily.taskDailyTabs.gotoType == 0 && taskDaily.state != PRIVORATaskDailyState.Rewarded) {
			successButton_.gameObject.SetActive (false);
			successNotOKButton_.gameObject.SetActive (true);
			progressText_.gameObject.SetActive (true);
			goToButton_.gameObject.SetActive (false);
		}

		// Index 0 is read unconditionally, so an empty groupItems array throws here.
		var firstEach = taskDaily.taskDailyTabs.itemGroup.groupItems [0].type;
		var itemFirst = taskDaily.taskDailyTabs.itemGroup.groupItems [0];
		taskAwardItem1_.loadData (itemFirst);
		DFCGM.current.loadItemGroupData (itemFirst, bgBorder1_, rewardGroupImage1_, rewardGroupText1_);
		// For the listed types the border is hidden again after loadItemGroupData has filled the
		// slot.
		if (firstEach == PRIVORAClassType.ClubExp || firstEach == PRIVORAClassType.Money || firstEach == PRIVORAClassType.Diamond || firstEach == PRIVORAClassType.TacticsMoney || firstEach == PRIVORAClassType.QualifyScore || firstEach == PRIVORAClassType.DoubleScore || firstEach == PRIVORAClassType.Energy || firstEach == PRIVORAClassType.PopularityNumbers ||firstEach == PRIVORAClassType.LeagueCount || firstEach == PRIVORAClassType.HonorCup || firstEach == PRIVORAClassType.SocietyCount || firstEach == PRIVORAClassType.ExpeditionMoney  || firstEach == PRIVORAClassType.GoldenAwardsCount) {
            bgBorder1_.gameObject.SetActive (false);
        }
        // Written after loadItemGroupData, so this text is what stays shown; a number of 50 gives
        // "X 50".
        rewardGroupText1_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems [0].number.ToString ();

		// Only the first two items get slots; items after the second are not shown.
		if (taskDaily.taskDailyTabs.itemGroup.groupItems.Length >= 2) {
			rewardGroupText2_.transform.parent.gameObject.SetActive (true);
			rewardGroupText2_.gameObject.SetActive (true);
			if (rewardGroupImage2_ != null) {
				rewardGroupImage2_.gameObject.SetActive (true);
			}
			var secondEach = taskDaily.taskDailyTabs.itemGroup.groupItems [1].type;
			var itemSecond = taskDaily.taskDailyTabs.itemGroup.groupItems [1];
			taskAwardItem2_.loadData (itemSecond);
			DFCGM.current.loadItemGroupData (itemSecond, bgBorder2_, rewardGroupImage2_, rewardGroupText2_);
			if (secondEach == PRIVORAClassType.ClubExp || secondEach == PRIVORAClassType.Money || secondEach == PRIVORAClassType.Diamond || secondEach == PRIVORAClassType.TacticsMoney || secondEach == PRIVORAClassType.QualifyScore || secondEach == PRIVORAClassType.DoubleScore || secondEach == PRIVORAClassType.Energy || secondEach == PRIVORAClassType.PopularityNumbers||secondEach == PRIVORAClassType.LeagueCount || secondEach == PRIVORAClassType.HonorCup || secondEach == PRIVORAClassType.SocietyCount || secondEach == PRIVORAClassType.ExpeditionMoney || secondEach == PRIVORAClassType.GoldenAwardsCount) {
                bgBorder2_.gameObject.SetActive (false);
            }
			rewardGroupText2_.text = "X " + taskDaily.taskDailyTabs.itemGroup.groupItems [1].number.ToString ();
		} else {
			rewardGroupText2_.transform.parent.gameObject.SetActive (false);
			rewardGroupText2_.gameObject.SetActive (false);
			rewardGroupImage2_.gameObject.SetActive (false);
		}

		// The third slot shows the task's integral, e.g. 10 becomes "X 10".
		if (isShowJiFen) {
			rewardGroupText3_.transform.parent.gameObject.SetActive (true);
			rewardGroupText3_.text = "X " + taskDaily.taskDailyTabs.integral.ToString ();
			taskAwardItem3_.LoadData (true);
		} else {
			rewardGroupText3_.transform.parent.gameObject.SetActive (false);
		}
		
		// The effect turns on only when all of these hold: the task is ADD_QQ_GROUP, Guide1106 is
		// passed, the go-to button is still active after the state logic above, and fx_ is
		// assigned.
		if (taskDaily.taskDailyTabs.reachType == PRIVORATaskDailyType.ADD_QQ_GROUP && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) && 
			goToButton_.gameObject.activeSelf && fx_ != null) {
			fx_.SetActive(true);
		}
	}

	/// <summary>
	/// Plays the button sound and starts it if it is not already playing. Any state other than
	/// Completed shows a short tip and stops before the request.
	/// </summary>
	protected void click()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (!CMM.current.soundEffect.isPlaying) {
			CMM.current.soundEffect.Play ();
		}      		
		if (taskDaily_.state != PRIVORATaskDailyState.Completed) {	
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("未达到领取条件!"), TipsTime.Short);
			return;
		}
		StartCoroutine (OnTaskDailyItemClick ());
	}

	/// <summary>
	/// Runs the claim in order: guards, then mark busy, send the request, store the result, and
	/// show the confirm board.
	/// </summary>
	protected IEnumerator OnTaskDailyItemClick ()
	{
		if (taskDaily_.taskDailyTabs.reachType == PRIVORATaskDailyType.Energy && taskDaily_.state != PRIVORATaskDailyState.Completed) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("时间未到"), TipsTime.Short);
			yield break;
		}
		if (taskDaily_ == null) {
			yield break;
		}
		if (isClicked) {
			yield break;
		}
		isClicked = true;
		var wrapper = new PRIVORAGetTaskDailyRewardGroupWrapper();
		wrapper.taskId = taskDaily_.taskId;
		// Waits until the request coroutine finishes before checking hasServerError.
		yield return StartCoroutine(wrapper.sync());
		// On error the busy flag is cleared so the player can press again, and memory is left
		// unchanged.
		if (wrapper.hasServerError) {
			isClicked = false;
			yield break;
		}
		// Local data is updated only after a successful sync.
		wrapper.syncToMemory();
		var balanceBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard> ("Prefabs/Common/");
		// The board's loadData runs as a coroutine owned by this row.
		StartCoroutine (balanceBoard.loadData (taskDaily_.taskDailyTabs.itemGroup));
		// The enclosing task board is passed to the confirm board together with the award sound
		// path.
		var task_ = transform.GetComponentInParent<PRIVORATaskBoard> ();
		balanceBoard.SetTask (task_,"Audio/commonAward");
		isClicked = false;
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Plays the same button sound as click, then routes by gotoType.
	/// </summary>
	protected void goToClick()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (!CMM.current.soundEffect.isPlaying) {
			CMM.current.soundEffect.Play ();
		}      		
		// gotoType is compared with PRIVORATaskDailyType values cast to int; the checks are
		// independent, so the first match does not stop later ones.
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.STRENGTHEN) {
			CMM.current.ui.showScale<PRIVORACoachBoard> ("Prefabs/UI/Coach/");
		}
		// These three types all go through GotoPractice, which receives the raw gotoType and
		// gotoId with false.
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.PRACTICE || taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.LOCATION || taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.POSITION_WEAKEN) {		
			GetComponentInParent<PRIVORATaskBoard> ().GotoPractice (taskDaily_.taskDailyTabs.gotoType, taskDaily_.taskDailyTabs.gotoId, false);
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.ORG) {		
			GetComponentInParent<PRIVORATaskBoard> ().GotoGuild(PRIVORAGuildGoto.GuildInfo);
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.CLUB_TRAIN) {		
			CMM.current.ui.show<PRIVORAGengYiShi> ("Prefabs/UI/DressRoom/");
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.COMPOSE) {		
			CMM.current.ui.showScale<PRIVORADebrisBagBoard> ("Prefabs/UI/Bag/");
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.SHOP) {		
			CMM.current.ui.showScale<PRIVORAShopBoard> ("Prefabs/UI/Shop/");
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.QUALIFIYING) {		
			GetComponentInParent<PRIVORATaskBoard> ().GotoQualitying();
		}
		if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.RENT_CHANGE) {		
			GetComponentInParent<PRIVORATaskBoard> ().GotoGuild(PRIVORAGuildGoto.GuildRent);
		}
        // The group board is opened under the task board's transform. The loadData effect is
        // turned off once the player has used it.
        if (taskDaily_.taskDailyTabs.gotoType == (int)PRIVORATaskDailyType.ADD_QQ_GROUP) {
            var taskBoard = GetComponentInParent<PRIVORATaskBoard>();
            CMM.current.ui.showScale<PRIVORAAddOfficialQQGroupBoard>("Prefabs/UI/QQGroup/", taskBoard.transform);

            if (fx_ != null) {
                fx_.SetActive(false);
            }
        }
	}
}
