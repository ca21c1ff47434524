/*
 * Drives a chat panel with World and Union tabs whose selection follows the chat manager's shared
 * chatChannel. On enable, the list is emptied and the tab matching the current channel is switched
 * on. Clicking a tab writes the channel back to the manager and reloads. LoadData pulls that
 * channel's message pool into chatData_ and sizes the LoopListView2 to it, while subclasses supply
 * the rows through OnGetItemByIndex. Tab toggles are matched to PRIVORAToggleChatType by their
 * GameObject name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

public class PRIVORAChatBasePanel : PRIVORAToggleTabs {

    [SerializeField]
    protected GameObject redImageUnion_;

    [SerializeField]
    protected GameObject redImageWorld_;

    [SerializeField]
    protected LoopListView2 mLoopListView;

    /// <summary>
    /// Pool for the channel last loaded. It is replaced on every LoadData and read by subclass row
    /// callbacks.
    /// </summary>
    protected PRIVORAChatPool<PRIVORAChatData> chatData_;
    protected int lastchatCount;
    /// <summary>
    /// Message count captured at the last LoadData. Subclasses use it as the row bound, so it can
    /// lag behind the pool until the next reload.
    /// </summary>
    protected int chatCount;

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnEnable()
    {
        // Empties the list before re-selecting the tab, so rows from before the panel was disabled
        // are not left showing.
        Clear();
        SetDefaultToggle(DFCGM.current.chatManager.chatChannel);
    }

    protected virtual void OnDisable()
    {
    }

    protected void SetDefaultToggle(PRIVORAChatChannel chatChannel)
    {
        // Channels other than World and Union select no tab and load nothing.
        switch (chatChannel)
        {
            case PRIVORAChatChannel.World:
                Toggle worldToggle = GetToggle(PRIVORAToggleChatType.ToggleWorld);
                ChangeToggleState(worldToggle);
                break;
            case PRIVORAChatChannel.Union:
                Toggle unionToggle = GetToggle(PRIVORAToggleChatType.ToggleUnion);
                ChangeToggleState(unionToggle);
                break;
        }
    }

    protected void ChangeToggleState(Toggle toggle)
    {
        if (toggle == null)
        {
            return;
        }
        // Turning on a toggle that is already on would not change its state, so in that case the
        // data is loaded directly.
        if (toggle.isOn)
        {
            LoadData();
        }
        else
        {
            // Otherwise the current tab is turned off first and the target one turned on. This
            // branch loads no data itself.
            selectToggleTabs_.isOn = false;
            toggle.isOn = true;
        }
    }

    protected Toggle GetToggle(PRIVORAToggleChatType getState)
    {
        for (int i = 0; i < toggleTabs_.Length; i++)
        {
            // Each tab GameObject must be named exactly like a PRIVORAToggleChatType member, or
            // Enum.Parse throws.
            PRIVORAToggleChatType state = (PRIVORAToggleChatType)System.Enum.Parse(typeof(PRIVORAToggleChatType), toggleTabs_[i].name);
            if (state == getState)
            {
                return toggleTabs_[i];
            }
        }
        // Returns null when no tab carries that name, and ChangeToggleState then does nothing.
        return null;
    }

    protected override void OnToggleClick(Toggle toggle, bool isOn)
	{
        // A repeated click on the already selected tab is ignored, with no sound and no reload.
        if (selectToggleTabs_ == toggle && isOn)
		{
			return;
		}
		
		base.OnToggleClick(toggle, isOn);

        CMM.current.playSoundEffect("Audio/hitButton");
        // Off events from the tab being left still play the sound but stop here. Only the newly
        // selected tab sets the channel and reloads.
        if (!isOn)
        {
            return;
        }
        // A tab named ToggleUnion sets the shared channel to Union, so the GetChatDatas call in
        // LoadData returns the union pool.
        PRIVORAToggleChatType state = (PRIVORAToggleChatType)System.Enum.Parse(typeof(PRIVORAToggleChatType), toggle.name);
        switch (state)
        {
            case PRIVORAToggleChatType.ToggleWorld:
                DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.World;
                break;
            case PRIVORAToggleChatType.ToggleUnion:
                DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.Union;
                break;
        }
        LoadData();
	}

	public virtual void LoadData(bool Init = false)
	{

		chatData_ = DFCGM.current.chatManager.GetChatDatas(DFCGM.current.chatManager.chatChannel);
		chatCount = chatData_.Count;

		// Init builds the list view and registers OnGetItemByIndex as the row source. Later calls
		// only change the item count on the existing view.
		if (Init)
		{
			mLoopListView.InitListView(chatCount, OnGetItemByIndex);
		}
		else
		{
			mLoopListView.SetListItemCount(chatCount, false);
		}
 
	}

	protected virtual LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
        // The base panel creates no rows; subclasses override this.
        return null;
    }

    protected virtual void loadRedImage()
    {

    }

    public virtual void Clear()
	{
		mLoopListView.SetListItemCount(0, false);
	}

}
