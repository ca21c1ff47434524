/*
 * Drives the larger two-row team chat window: it fills a SuperScrollView list from the chat
 * manager's pool for the current channel, and it sends typed text back through the same manager.
 * Awake sets the shared chat channel and builds the list once. Each OnEnable empties and reloads
 * the list, and the "doubleTeamBigChatInfo" push event reloads it while the panel exists. The
 * small-chat button only hides this panel; the small panel's button shows it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SuperScrollView;

/// <summary>
/// 双行聊天
/// </summary>
public class PRIVORAChatDoubleRowBigPanel : MonoBehaviour
{
	[SerializeField]
	protected Button buttonSend_;
	[SerializeField]
	protected Button btnSmallChat_;

	[SerializeField]
	protected LoopListView2 mLoopListView;

	[SerializeField]
	protected InputField inputFieldText_;

	/// <summary>
	/// Pool returned by the chat manager. chatCount caches its Count so that item callbacks
	/// bound-check against the size the list view was given.
	/// </summary>
	protected PRIVORAChatPool<PRIVORAChatData> chatData_;
	protected int chatCount;

	void Awake()
	{
		DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.DoubleRowTeam;
		LoadData(true);
	}

	void Start ()
	{
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("doubleTeamBigChatInfo", onDataChanged);

		buttonSend_.onClick.AddListener(OnInputEnd);
		btnSmallChat_.onClick.AddListener(OnShowSmallChatClick);
	}

	public void OnEnterClick()
	{
		// Input.GetKeyDown is true only in the frame Return goes down, so a call from any other
		// frame sends nothing.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			OnInputEnd();
		}
	}
			
	public void OnInputEnd()
	{
		string text = inputFieldText_.text.Trim();
		// The field is emptied before the length check, so whitespace-only input is wiped as well.
		inputFieldText_.text = "";
		if (text.Length > 0)
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			// A leading "GM " or "gm " is cut off (3 characters), and the rest is sent as ordinary
			// chat text.
			if(text.StartsWith("GM ") || text.StartsWith("GM ".ToLower()))
			{
				text = text.Remove(0, 3);
			}
			addChatInfos(text);
		}
		else
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("输入的信息不能为空"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
		}
	}

	/// <summary>
	/// 发送聊天
	/// </summary>
	/// <param name="content">Content.</param>
	private void addChatInfos(string content)
	{
        DFCGM.current.chatManager.SendChatInfo(content, DFCGM.current.chatManager.chatChannel, PRIVORAChatType.Text);
	}

	void OnDestroy()
	{
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("doubleTeamBigChatInfo");
        }
	}

	private void OnShowSmallChatClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Set by OnEnable so that the next LoadData scrolls to the newest message even if the user had
	/// scrolled up.
	/// </summary>
	bool jumpToLast = false;
	private void OnEnable() {
		jumpToLast = true;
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
    public void LoadData(bool Init = false) {
        chatData_ = DFCGM.current.chatManager.GetChatDatas(DFCGM.current.chatManager.chatChannel);
        chatCount = chatData_.Count;

        if (Init) {
            mLoopListView.InitListView(chatCount, OnGetItemByIndex);
        }
        else {
            mLoopListView.SetListItemCount(chatCount, false);
        }

        // The view also follows new messages when it is already within 1% of the bottom (0 is the
        // bottom for ScrollRect), so a reader who has scrolled up stays in place.
        if (jumpToLast || mLoopListView.ScrollRect.verticalNormalizedPosition <= 0.01f) {

            jumpToLast = false;
            mLoopListView.MovePanelToItemIndex(chatCount - 1, 0);
        }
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

        // Messages whose area and club ids match the player's club use the "Self" prefab, and all
        // others use the plain one.
        if (data.chatClubMsg.areaId == DFCGM.current.PRIVORAPlayerClub.getAreaId() &&
                    data.chatClubMsg.clubId == DFCGM.current.PRIVORAPlayerClub.id) {

            item = listView.NewListViewItem("PRIVORAChatDoubleRowSentenceSelf");
        } else {
            item = listView.NewListViewItem("PRIVORAChatDoubleRowSentence");
        }

        PRIVORAChatMatchSentence itemScript = item.GetComponent<PRIVORAChatMatchSentence>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        itemScript.LoadData(data, index);
        return item;
	}
}
