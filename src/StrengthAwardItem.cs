/*
 * Draws one row of the strength award list. loadData stores the task, sets the button label and
 * colour from its state, rebuilds the reward icons and shows the cost count. A click branches on
 * the stored state: getted claims through the server, marks the task complete, redraws the row and
 * opens a gift confirm, while complete and last_is_receive only show a message.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StrengthAwardItem : MonoBehaviour
{
	[SerializeField]
	private RectTransform content_;

	[SerializeField]
	private Button btn_;

	[SerializeField]
	private Text strengthText_;

	private ActiveState state_;
	private int taskId_;
	private ItemGroup itemGroup;
	private AsyncActivities asyncActive_;

	private void Start()
	{
		this.btn_.onClick.AddListener(clcik);
	}
	
	public void loadData(AsyncActivities asyncActive)
	{
		asyncActive_ = asyncActive;
		taskId_ = asyncActive.taskId;
		state_ = asyncActive.state;
		itemGroup = asyncActive.itemGroupStr;

		Text txt = btn_.GetComponentInChildren<Text>();

		// The button is black in the complete state, white in getted and black in last_is_receive,
		// with the getted and last_is_receive labels identical. Any other state leaves the text
		// and colour as they were.
		if (state_ == ActiveState.complete)
		{
			txt.text = "已领取";
			this.btn_.GetComponent<Image>().color = Color.black;
		}
		else if (state_ == ActiveState.getted)
		{
			txt.text = "领取";
			this.btn_.GetComponent<Image>().color = Color.white;
		}
		else if (state_ == ActiveState.last_is_receive)
		{
			txt.text = "领取";
			this.btn_.GetComponent<Image>().color = Color.black;
		}

        // Old icons are cleared because loadData runs again after a claim.
        this.content_.CCRemoveAllChildren();
        for (int i = 0, imax = itemGroup.groupItems.Length; i < imax; i++)
		{
			CMM.current.ui.show<AccumulatedTop_UpItemGroupItem>(content_).loadData(asyncActive.itemGroupStr.groupItems[i]);
		}

		strengthText_.text = asyncActive.costCount.ToString();
	}

	private void clcik()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (state_ == ActiveState.getted)
		{
			StartCoroutine(getBtn_Click());
		}
		else if (state_ == ActiveState.complete)
		{
			readyGetBtn_Click();
		}
		else if(state_== ActiveState.last_is_receive)
		{
			cantGetBtn_Click();
		}
	}

	private void cantGetBtn_Click()
	{
		CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件"));
	}

	private void readyGetBtn_Click()
	{
		CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"));
	}

	IEnumerator getBtn_Click()
	{
		var wrapper = new getStrengthAccumulatedAwardsWrapper();
		wrapper.activityId = 8;
		wrapper.taskId = taskId_;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) yield break;
		wrapper.syncToMemory();
		// After a successful claim, the state is set to complete and the row is redrawn. This
		// gives it the complete look, and a further click only shows the message.
		asyncActive_.state = ActiveState.complete;
		loadData(asyncActive_);
		// The confirm is shown without a parent transform.
		var board = CMM.current.ui.show<RechargeGiftItemConfirm>();
		yield return StartCoroutine(board.onLoadData(itemGroup));
	}
}
