/*
 * Shows the compact two-row team chat list and opens the larger panel on demand. Like the big
 * panel, it sets the shared chat channel in Awake, builds the list once there, and reloads on each
 * OnEnable and on the "doubleTeamSmallChatInfo" push event. Unlike the big panel, every reload
 * jumps to the newest message.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SuperScrollView;

/// <summary>
/// 小号聊天
/// </summary>
public class PRIVORAChatDoubleRowSmallPanel : MonoBehaviour
{
	[SerializeField]
	protected Button btnShowBigChat_;

	[SerializeField]
	protected LoopListView2 mLoopListView;

	[SerializeField]
	protected PRIVORAChatDoubleRowBigPanel bigChatPanel_;

	protected PRIVORAChatPool<PRIVORAChatData> chatData_;
	protected int chatCount;

	void Awake()
	{
		DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.DoubleRowTeam;
		btnShowBigChat_.onClick.AddListener(OnShowBigChatClick);
		LoadData(true);
	}

	void Start ()
	{
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleTeamSmallChatInfo", onDataChanged);
	}

	void OnDestroy()
	{
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
		{
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleTeamSmallChatInfo");
		}
	}

	private void OnShowBigChatClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		bigChatPanel_.gameObject.SetActive(true);
	}

	private void OnEnable() {
		Clear();
		LoadData();
	}

	/// <summary>
	/// 清除所有
	/// </summary>
	public virtual void Clear()
	{
		mLoopListView.SetListItemCount(0,false);
	}

	private void onDataChanged() {
		LoadData();
	}

    /// <summary>
    /// 刷数据
    /// </summary>
    /// <param name="Init"></param>
    private void LoadData(bool Init = false)
    {
        chatData_ = DFCGM.current.chatManager.GetChatDatas(DFCGM.current.chatManager.chatChannel);
        chatCount = chatData_.Count;

        if (Init) {
            mLoopListView.InitListView(chatCount, OnGetItemByIndex);
        } else {
            mLoopListView.SetListItemCount(chatCount, false);
        }
        // The view always scrolls to the last item, whatever the user's scroll position.
        mLoopListView.MovePanelToItemIndex(chatCount - 1, 0);
    }

	protected LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		if (index < 0 || index >= chatCount)
		{
			return null;
		}
		PRIVORAChatData data = chatData_.ChatList[index];
		if (data == null)
		{
			return null;
		}
		LoopListViewItem2 item = null;

        // Every message uses the same small-sentence prefab, whoever sent it.
        item = listView.NewListViewItem("PRIVORAChatSentenceSmall");
		PRIVORAChatSentenceSmall itemScript = item.GetComponent<PRIVORAChatSentenceSmall>();
		// Pooled items keep this flag, so Init runs once per item object while LoadData runs on
		// every reuse.
		if (item.IsInitHandlerCalled == false)
		{
			item.IsInitHandlerCalled = true;
            itemScript.Init();
		}
        itemScript.LoadData(data, index);
        return item;
	}

}
