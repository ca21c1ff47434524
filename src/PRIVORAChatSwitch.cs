/*
 * Switches between the small and big chat panels and starts the one-time chat history load on
 * Start. Button listeners are added in Start and removed in OnDestroy. Opening the big panel hides
 * the small one and moves this object last among its siblings so it draws on top.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAChatSwitch : PRIVORAMaskBehaviour {

	[SerializeField]
	protected PRIVORAChatSmallPanel smallChatPanel_;

	[SerializeField]
    protected PRIVORAChatBigPanel bigChatPanel_;

	[SerializeField]
    protected Button btnShowBigChat_;
	[SerializeField]
	protected Button btnHideBigChat_;

	void Start()
	{
		btnShowBigChat_.onClick.AddListener(OnClickShowBigChat);
		btnHideBigChat_.onClick.AddListener(OnClickHideBigChat);
        DFCGM.current.chatManager.GetChatInfoAllChannel();
    }

    void OnDestroy()
    {
        btnShowBigChat_.onClick.RemoveListener(OnClickShowBigChat);
        btnHideBigChat_.onClick.RemoveListener(OnClickHideBigChat);
    }

    void OnClickShowBigChat()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
		smallChatPanel_.gameObject.SetActive(false);
		smallChatPanel_.setPRIVORAChatChannel();
		bigChatPanel_.gameObject.SetActive(true);
		this.transform.SetAsLastSibling();
	}

	void OnClickHideBigChat()
	{
        CMM.current.playSoundEffect("Audio/closeBoard");
        bigChatPanel_.gameObject.SetActive(false);
		smallChatPanel_.gameObject.SetActive(true);
	}

    /// <summary>
    /// Same steps as OnClickShowBigChat, plus the manager's channel is set to Union before the big
    /// panel is activated.
    /// </summary>
    public void OnRedPack()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        smallChatPanel_.gameObject.SetActive(false);
        smallChatPanel_.setPRIVORAChatChannel();
        DFCGM.current.chatManager.chatChannel = PRIVORAChatChannel.Union;
        bigChatPanel_.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }
}
