/*
 * Small chat panel that shows one channel at a time, switching between World and Union with a
 * single button instead of tabs. Awake forces World and builds the list view once. OnEnable clears
 * the list and reloads the shared channel, and the push event "updateChatInfo" triggers further
 * reloads. Each reload scrolls to the newest message, and rows are PRIVORAChatSentenceSmall items
 * filled from the pool. chatChannel_ remembers this panel's own channel so setPRIVORAChatChannel
 * can write it back to the shared manager.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

public class PRIVORAChatSmallPanel : PRIVORAChatBasePanel {
	
	[SerializeField]
	protected Button switchBtn_;

	[SerializeField]
	protected Text switchText_;

	[SerializeField]
	protected Sprite[] sprites_;

    private PRIVORAChatChannel chatChannel_ = PRIVORAChatChannel.None;

    /// <summary>
    /// Awake runs before OnEnable, so the list view is initialised with LoadData(true) before any
    /// later reload, which only resizes it.
    /// </summary>
    protected override void Awake()
	{
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.World;
        chatChannel_ = PRIVORAChatChannel.World;
        switchBtn_.onClick.AddListener(OnSwitchClick);
        LoadData(true);
	}

	protected override void Start()
	{
		base.Start();
		// Subscribed here in Start and removed in OnDestroy by event name.
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateChatInfo", onDataChanged);
	}

	protected override void OnDestroy()
	{
		// Skips the removal when the manager or the club object is already gone during teardown.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
		{
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateChatInfo");
		}
	}
    
    void OnSwitchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Flips between World and Union: sprite 1 with the union label marks Union, and sprite 0
        // with the world label marks World. Any other channel leaves everything unchanged.
        switch (DFCGM.current.chatManager.chatChannel)
        {
            case PRIVORAChatChannel.World:
                switchBtn_.image.sprite = sprites_[1];
                switchText_.text = DFCI.DFClocalize("公会");
                DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.Union;
                chatChannel_ = PRIVORAChatChannel.Union;
                LoadData(false);
                break;
            case PRIVORAChatChannel.Union:
                switchBtn_.image.sprite = sprites_[0];
                switchText_.text = DFCI.DFClocalize("世界");
                DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.World;
                chatChannel_ = PRIVORAChatChannel.World;
                LoadData(false);
                break;
        }
    }

    public void setPRIVORAChatChannel()
    {
        // Restores the shared channel to this panel's last choice, for use after another panel has
        // changed it.
        DFCGM.current.chatManager.chatChannel = chatChannel_;
    }

    protected override void OnEnable()
	{
        // Replaces the base tab selection entirely; the button is set from the shared channel
        // instead.
        Clear();

        SetDefaultButton(DFCGM.current.chatManager.chatChannel);
	}

    protected void SetDefaultButton(PRIVORAChatChannel chatChannel)
    {
        switch (chatChannel)
        {
            case PRIVORAChatChannel.World:
                switchBtn_.image.sprite = sprites_[0];
                switchText_.text = DFCI.DFClocalize("世界");
                LoadData(false);
                break;
            case PRIVORAChatChannel.Union:
                switchBtn_.image.sprite = sprites_[1];
                switchText_.text = DFCI.DFClocalize("公会");
                LoadData(false);
                break;
        }
    }

    private void onDataChanged()
	{
		LoadData(false);
	}

	public override void LoadData(bool Init = false)
	{
		base.LoadData(Init);
        // Scrolls to the newest message: with 12 messages it moves to index 11. With no messages,
        // the index passed is -1.
        mLoopListView.MovePanelToItemIndex(chatCount - 1, 0);
	}

	protected override LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		// chatCount comes from the last LoadData, so an index past it is rejected even if the pool
		// has grown since.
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
        // Rows come from the prefab named PRIVORAChatSentenceSmall, and items may be reused from
        // the list view's pool.
        item = listView.NewListViewItem("PRIVORAChatSentenceSmall");
        PRIVORAChatSentenceSmall itemScript = item.GetComponent<PRIVORAChatSentenceSmall>();
        // The flag limits Init to once per item, even when the list view recycles it.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            itemScript.Init();
        }
        itemScript.LoadData(data, index);
        return item;
	}
}
