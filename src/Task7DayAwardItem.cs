/*
 * Shows one day's reward in the seven-day task panel and lets the player claim it. Setting state
 * switches the unclaimed overlay, effect, claimed label and icon tint. tryGetAward starts the
 * claim coroutine when the reward is claimable, or otherwise shows a tip for the group's first
 * item. The coroutine asks the server for the reward and, on success, stores the result and opens
 * a confirmation dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Task7DayAwardItem : MonoBehaviour
{
	public SevendayTaskDailyState state
	{
		get
		{
			return this.state_;
		}
		set
		{
			// Assigning the current state again does nothing, so assigning Undefined before any
			// other value leaves the prefab's visuals untouched.
			if (this.state_ != value)
			{
				this.state_ = value;
				if (this.state_ == SevendayTaskDailyState.Undefined)
				{
					this.notGot_.gameObject.SetActive(true);
					this.fx_.gameObject.SetActive(false);
					this.gotText_.gameObject.SetActive(false);
					this.img_.color = Color.black;
					this.img_.color = new Color(1f, 1f, 1f, 1f);
					this.img_.gameObject.SetActive(true);
					this.gotCardText_.gameObject.SetActive(true);
					return;
				}
				if (this.state_ == SevendayTaskDailyState.CanGet)
				{
					this.notGot_.gameObject.SetActive(true);
					this.fx_.gameObject.SetActive(true);
					this.gotText_.gameObject.SetActive(false);
					this.img_.color = Color.white;
					this.img_.gameObject.SetActive(true);
					this.gotCardText_.gameObject.SetActive(true);
					return;
				}
				// Every state other than Undefined and CanGet, including Gotten, hides the overlay
				// and effect, shows the claimed label and tints the icon black.
				this.notGot_.gameObject.SetActive(false);
				this.fx_.gameObject.SetActive(false);
				this.gotText_.gameObject.SetActive(true);
				this.img_.gameObject.SetActive(true);
				this.img_.color = Color.black;
				this.gotCardText_.gameObject.SetActive(false);
			}
		}
	}

	public void setCount(int count)
	{
		// The field starts at 0, so a first setCount(0) leaves the label as it is.
		if (this.count_ != count)
		{
			this.count_ = count;
			this.starText_.text = count.ToString();
		}
	}

	public void tryGetAward(ItemGroup itemGroup, int teskId)
	{
		// Claimed rewards ignore taps without playing the click sound.
		if (this.state_ == SevendayTaskDailyState.Gotten)
		{
			return;
		}
		bool canGet = this.state_ == SevendayTaskDailyState.CanGet;
		CMM.current.playSoundEffect("Audio/hitButton");
		if (canGet)
		{
			base.StartCoroutine(this.IEGet(itemGroup, teskId));
			return;
		}
		CMM.current.ui.show<CommonTip>().loadData(itemGroup.firstGroupItem.type, itemGroup.firstGroupItem.id);
	}

	private IEnumerator IEGet(ItemGroup itemGroup, int taskId)
	{
		// isClicked drops repeat taps while a request is pending; it is cleared on a server error
		// so the claim can be retried.
		if (this.isClicked)
		{
			yield break;
		}
		this.isClicked = true;
		GetTaskDaily7DayAwardWrapper wrapper = new GetTaskDaily7DayAwardWrapper();
		wrapper.rewardId = taskId;
		yield return base.StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			this.isClicked = false;
			yield break;
		}
		// The result is written to memory only after a successful sync and before the confirmation
		// dialog loads.
		wrapper.syncToMemory();
		TaskDailyAwardConfirm taskDailyAwardConfirm = CMM.current.ui.show<TaskDailyAwardConfirm>();
		base.StartCoroutine(taskDailyAwardConfirm.loadData(itemGroup, taskId));
		this.isClicked = false;
		yield break;
	}

	[SerializeField]
	private GameObject notGot_;

	[SerializeField]
	private GameObject fx_;

	[SerializeField]
	private GameObject gotText_;

	[SerializeField]
	public Image img_;

	[SerializeField]
	public Image qualityImg_;

	[SerializeField]
	public Image debrisImg_;

	[SerializeField]
	private Text starText_;

	[SerializeField]
	public Text gotCardText_;

	private int leagueId_;

	private int fullStarType_;

	private int count_;

	private bool isClicked;

	private SevendayTaskDailyState state_ = SevendayTaskDailyState.Undefined;
}
