/*
 * Switches the chat UI between three states: only the small chat button shown, the small chat
 * panel shown, or the big chat panel shown with its bottom bar. Button listeners added in Start
 * and removed in OnDestroy drive each change. Opening or closing the big panel also updates shared
 * player-club flags, sibling order and particle effects.
 */
using UnityEngine; 
using UnityEngine.UI; 


public class ChatPanelSwitch : CCMaskBehaviour
{
	[SerializeField]
	RectTransform bigChatPanel_ ;
	[SerializeField]
	Button showBigChatPanelButton_ ;
	[SerializeField]
	Button hideBigChatPanelButton_ ;

	[SerializeField]
	Button chatSmallButton_ ;
	[SerializeField]
	Button midelToSmallBtn_ ;


	[SerializeField]
	RectTransform smallChatPanel_ ;

	[SerializeField]
	Transform bottom_ ;

	LeagueMatchPage leagueMatchPage_ ;

	void Start()
	{
		 // Looks for the page in the children of this object's parent; it may be null, and the
		 // big-panel handler allows for that.
		 leagueMatchPage_ = transform.parent.GetComponentInChildren<LeagueMatchPage>();

		 showBigChatPanelButton_.onClick.AddListener( onClickShowBigChat );
		 hideBigChatPanelButton_.onClick.AddListener( onClickHideBigChat );

		 chatSmallButton_.onClick.AddListener( onClickSmallToModdle );

		 midelToSmallBtn_.onClick.AddListener( onClickToSmall );

		// The flag starts false here and is set true only while the big panel is open.
		GM.current.playerClub.isOpenChat = false;
 
	}
	   
	void OnDestroy()
    {
		 showBigChatPanelButton_.onClick.RemoveListener( onClickShowBigChat );
		 hideBigChatPanelButton_.onClick.RemoveListener( onClickHideBigChat );
		 chatSmallButton_.onClick.RemoveListener( onClickSmallToModdle );
		 midelToSmallBtn_.onClick.RemoveListener( onClickToSmall );

    }

	void onClickSmallToModdle() {
		chatSmallButton_.gameObject.SetActive( false);
		smallChatPanel_.gameObject.SetActive( true);

		bigChatPanel_.gameObject.SetActive( false);

		bottom_.gameObject.SetActive( false );

		 
	}
		void onClickToSmall() {
		chatSmallButton_.gameObject.SetActive( true);
		smallChatPanel_.gameObject.SetActive( false);

		bigChatPanel_.gameObject.SetActive( false );

		bottom_.gameObject.SetActive( false );

		
	}

	void onClickShowBigChat() {
		// While a league match page shows a positive wait time, the big panel stays closed;
		// OnRedPack goes through this same check.
		if(leagueMatchPage_ != null && leagueMatchPage_.waitTime > 0)
		{
			return;
		} 
		GM.current.playerClub.isOpenChat = true;

		 //此处顺序莫动
		if (GM.current.playerClub.societyId > 0)
		{
			GM.current.im.hasLoginUnion = true;
		}
		 
		chatSmallButton_.gameObject.SetActive( false);
		smallChatPanel_.gameObject.SetActive( false);

		bottom_.gameObject.SetActive( true);

		bigChatPanel_.gameObject.SetActive( true);
 
		GM.current.playerClub.isShowYoungCupFx = false;

		//聊天窗口最上层
		transform.SetAsLastSibling();

		// Particles are saved before the panel is raised so the hide handler can put them back
		// with RestoreParticle. After that, any border particle sets inside this panel get fixed
		// bounds.
		GM.current.playerClub.SaveParticle( CMM.current.ui.transform);

		SetParticlesSystems[] sets = transform.GetComponentsInChildren<SetParticlesSystems>();
		if (sets != null)
		{
			for (int i = 0, max = sets.Length; i < max; i++)
			{
				if (sets[i].isBorder) {
					sets[i].loadData(-10.00031f, -6.78125f, 14.44781f, 6.78125f);
				}
			}
		}

	}

	void onClickHideBigChat() {
		bigChatPanel_.gameObject.SetActive( false);
		bottom_.gameObject.SetActive( false );

		smallChatPanel_.gameObject.SetActive( true);
		chatSmallButton_.gameObject.SetActive( false);

		GM.current.playerClub.isShowYoungCupFx = true;
		
		//设置 顶部ready 在上层
		 
		int index = CMM.current.ui.lineTopTrans.GetSiblingIndex();
		// This panel is moved down only when it sits above the top line, so the top line is drawn
		// over it; a panel that is already lower stays where it is.
		if(transform.GetSiblingIndex() > index)
		{
			transform.SetSiblingIndex(index );
		}
		//放上特效
		GM.current.playerClub.RestoreParticle();
		GM.current.playerClub.isOpenChat = false;
		
	}
	 
	public void OnRedPack()
	{
		GM.current.playerClub.chatChannel = ChatChannel.Union;
		onClickShowBigChat();
	}
}
