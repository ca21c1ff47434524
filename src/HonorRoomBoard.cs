/*
 * Shows a club's honor room. It fetches the club's trophy records from the server, sorts them by
 * table order, and builds four HonorRoomItem rows, one for each quality level from 1 to 4, each
 * given only that level's records. onLoad starts the show coroutine. getAll claims every unclaimed
 * trophy, then clears haveNewCup_ and calls onLoad again, so the rows and the claim-all button are
 * rebuilt from fresh data. The claim-all button appears only for the player's own club, and only
 * when some record has number above receive.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GFDataCenter;

public class HonorRoomBoard : CCMaskBehaviour
{
	[SerializeField]
	private Text countText_;
	[SerializeField]
	private RectTransform conter_;
	[SerializeField]
	protected Image logoImage_;
	[SerializeField]
	protected Button shareButton_;
	[SerializeField]
	protected Button getAllButton_;
	[SerializeField]
	private ScrollRect anotherScrollRect;
	[SerializeField]
	protected Button backButton_;

	private ShareBoard shareBoard_;
	private int clubId;
	/// <summary>
	/// Latest records, sorted by honorRoomTabs.order. When the server returns no list, the array
	/// from the previous load is kept.
	/// </summary>
	private AsyncHonorRoom[] honorRooms;
	/// <summary>
	/// True when show found a record with unclaimed copies. getAllButton_Click reads it to choose
	/// between claiming and showing a message.
	/// </summary>
	private bool haveNewCup_;

	private void Start()
	{
		this.shareButton_.onClick.AddListener(new UnityAction(this.shareButton_click));
		this.getAllButton_.onClick.AddListener(new UnityAction(this.getAllButton_Click));
		this.backButton_.onClick.AddListener(new UnityAction(this.backButton_Click));
		this.shareButton_.gameObject.SetActive(false);
		this.getAllButton_.gameObject.SetActive(false);
	}
	
	public void onLoad(int id)
	{
		this.clubId = id;
		base.StartCoroutine(this.show());
	}

	public void onLoadShareBoard(ShareBoard shareBoard)
	{
		shareBoard_ = shareBoard;
	}

	private IEnumerator show()
	{
		getHonorRoomWrapper wrapper = new getHonorRoomWrapper();
		wrapper.clubId = clubId;
		yield return StartCoroutine(wrapper.sync());
		// On a server error the coroutine stops before the container is cleared, so rows from an
		// earlier load stay on screen.
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		int countNumber = 0;
		
		UIExtend.CCRemoveAllChildren(conter_);
		
		if (wrapper.honorRoom != null)
		{
			honorRooms = wrapper.honorRoom.OrderBy(a => a.honorRoomTabs.order).ToArray();
		}
		AsyncHonorRoom[] tmpHonorCups = null;

		for(int i=0; honorRooms != null && i<honorRooms.Length;i++) {
			// The unclaimed count is number minus receive. For example, number 3 and receive 1
			// leave 2, which is enough to mark a new cup.
			if(0 < honorRooms[i].number - honorRooms[i].receive) {
				haveNewCup_ = true;
				break;
			}
		}
		if (honorRooms != null)
		{
			countNumber = honorRooms.Sum(a => a.number);
		}

		for (int i = 0; i < 4; i++)
		{
			// Quality levels start at 1, so passes 0 to 3 show levels 1 to 4. The copy keeps the
			// lambda below bound to this pass's level.
			int temp = i+1;
			HonorRoomItem item = CMM.current.ui.show<HonorRoomItem>(conter_);
			if (honorRooms != null)
			{
				tmpHonorCups = honorRooms.Where(a => a.honorRoomTabs.qualityId == temp).ToArray();
			}
			// Rows are clickable only when the shown club is the player's own club.
			item.onLoad(temp, tmpHonorCups, clubId == GM.current.playerClub.id, anotherScrollRect);
		}
		getAllButton_.gameObject.SetActive(clubId == GM.current.playerClub.id && haveNewCup_);
		// countNumber holds how many trophies the club has won, the four rows' counts together.
		countText_.text = countNumber.ToString();
	}

	private void backButton_Click()
	{
		// Updates the linked share board to the player's current cup icon id before this board
		// closes.
		if (null != shareBoard_) {
			shareBoard_.rushCupIcon((int)GM.current.playerClub.cupIconId);
		}

		UIExtend.CCClose(transform, true);
	}

	private void getAllButton_Click() {
		if (haveNewCup_) {
			StartCoroutine(getAll());
		} else {
			CMM.current.ui.showSingletonMessage(l.localize("未获得新奖杯"), 1.5f);
			return;	
		}
	}

	private IEnumerator getAll() {
		getAllHonorRoomRewardWrapper wrapper = new getAllHonorRoomRewardWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory();
		CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
		StartCoroutine(board.loadData(wrapper.itemGroupStr));
		// Must be cleared before onLoad, because show only ever sets the flag to true; otherwise
		// the claim-all button would show again.
		haveNewCup_ = false;
		this.onLoad (this.clubId);
	}

	private void shareButton_click()
	{
		// Switches to share layout by showing the logo and hiding the share and back buttons; this
		// handler never restores them.
		if (!this.logoImage_.gameObject.activeSelf)
		{
			this.logoImage_.gameObject.SetActive(true);
		}
		if (this.shareButton_.gameObject.activeSelf)
		{
			this.shareButton_.gameObject.SetActive(false);
		}
		if (this.backButton_.gameObject.activeSelf)
		{
			this.backButton_.gameObject.SetActive(false);
		}
	}

	private IEnumerator waitForScreenShot()
	{
		yield return new WaitForSeconds(0.2f);
		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
		yield return new WaitForSeconds(1.5f);
		if (!this.shareButton_.gameObject.activeSelf)
		{
			this.shareButton_.gameObject.SetActive(true);
		}
		if (this.logoImage_.gameObject.activeSelf)
		{
			this.logoImage_.gameObject.SetActive(false);
		}
		if (!this.backButton_.gameObject.activeSelf)
		{
			this.backButton_.gameObject.SetActive(true);
		}
		CMM.current.ui.show<ShareChooseSceneBoard>();
		yield break;
	}
}
