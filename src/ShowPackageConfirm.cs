/*
 * Lists an item group's items and, for a seven-day recharge task in the getted state, lets the
 * player claim it. Both loadData overloads store the group and call load to rebuild the rows. The
 * claim coroutine sends the stored task id, opens a gift confirm under the parent
 * RechargeSevenDayBoard and then closes this panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class ShowPackageConfirm : CCMaskBehaviour
{
	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected GameObject onlyCloseBtn_;

	[SerializeField]
	protected Button getBtn_;

	private ItemGroup itemGroup_;
	private int taskId_;

	/// <summary>
	/// Both buttons start hidden, so only the one turned on by a loadData overload is shown.
	/// </summary>
	private void Awake()
	{
		this.onlyCloseBtn_.SetActive(false);
		this.getBtn_.gameObject.SetActive(false);
	}

	private void Start()
	{
		this.getBtn_.onClick.AddListener(getClick);
	}

	public void loadData(ItemGroup itemGroup)
	{
		onlyCloseBtn_.SetActive(true);
		itemGroup_ = itemGroup;
		load();
	}

	public void loadData(AsyncActivities asyncSevenDayRecharge)
	{
		taskId_ = asyncSevenDayRecharge.taskId;
		// Only the getted state shows the claim button; every other state shows the close button
		// alone.
		if (asyncSevenDayRecharge.state == ActiveState.getted)
		{
			getBtn_.gameObject.SetActive(true);
		}
		else {
			onlyCloseBtn_.SetActive(true);
		}
		itemGroup_ = asyncSevenDayRecharge.itemGroupStr;
		load();
	}

	private void load()
	{
		// Old rows are cleared first, so a second loadData call replaces the list rather than
		// appending to it.
		content_.CCRemoveAllChildren();
		for (int i = 0; i < itemGroup_.groupItems.Length; i++)
		{
			CMM.current.ui.show<RechargeItem>(content_).loadData(itemGroup_.groupItems[i]);
		}
	}

	private void getClick()
	{
		StartCoroutine(IEGetClick());
	}

	IEnumerator IEGetClick()
	{
		var sync = new getPaymentSevenDayAwardsWrapper();
		sync.activityId = 3;
		sync.taskId = taskId_;
		yield return StartCoroutine(sync.sync());
		// On a server error the panel stays open and memory is not updated.
		if (sync.hasServerError) yield break;
		sync.syncToMemory();
		// The panel must sit under a RechargeSevenDayBoard, because the confirm is parented to
		// that board's transform.
		RechargeSevenDayBoard board_ = GetComponentInParent<RechargeSevenDayBoard>();
		var board = CMM.current.ui.show<RechargeGiftItemConfirm>(board_.transform);
		yield return StartCoroutine(board.onLoadData(itemGroup_));
		transform.CCClose();
	}
}
