/*
 * Shows a board announcing one or more newly signed players, always in the iPhoneX layout.
 * loadData hands each card to reload, which starts three looping sound tracks, fills avatar, club
 * badge, names, model head and kit. The click handler stops those tracks, restores background
 * music from the saved setting, and moves through the card array, closing the board after the last
 * card. A separate share flow hides the buttons behind a logo for a timed wait and then opens the
 * share-choice board. addDrawCardHorse posts a signing message to the big-horn channel and, a
 * moment later, to the world channel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 恭喜获得了新球员.
/// </summary>
public class SignNewBallerBoard : CCMaskBehaviour {
	//通用皮肤

	/// <summary>
	/// 球员头像图片.
	/// </summary>
	[SerializeField]
	protected Image avatarImg_;
	
	/// <summary>
	/// 俱乐部图片.
	/// </summary>
	[SerializeField]
	protected Image clubImg_;
	
	/// <summary>
	/// 俱乐部名称文本.
	/// </summary>
	[SerializeField]
	protected Text clubText_;
	
	/// <summary>
	/// 姓名文本.
	/// </summary>
	[SerializeField]
	protected Text nameText_;
	
	/// <summary>
	/// 点击按钮.
	/// </summary>
	[SerializeField]
	protected Button clickButton_;

	/// <summary>
	/// 球员.
	/// </summary>
	[SerializeField]
	protected GameObject baller_;
	
	/// <summary>
	/// 服装材质.
	/// </summary>
	[SerializeField]
	protected GameObject dressMaterial_;
	
	//iPhoneX皮肤

	/// <summary>
	/// 非iPhoneX皮肤.
	/// </summary>
	[SerializeField]
	protected Transform notIphoneX_;

	/// <summary>
	/// The iphone x.
	/// </summary>
	[SerializeField]
	protected Transform iphoneX_;

	/// <summary>
	/// The iphone x avatar image.
	/// </summary>
	[SerializeField]
	protected Image iphoneXAvatarImg_;

	/// <summary>
	/// The iphone x club image.
	/// </summary>
	[SerializeField]
	protected Image iphoneXClubImg_;

	/// <summary>
	/// iphoneX 俱乐部名称文本.
	/// </summary>
	[SerializeField]
	protected Text iphoneXClubText_;
	
	/// <summary>
	/// iphoneX 姓名文本.
	/// </summary>
	[SerializeField]
	protected Text iphoneXNameText_;
	
	/// <summary>
	/// iphoneX 点击按钮.
	/// </summary>
	[SerializeField]
	protected Button iphoneXClickButton_;
	
	/// <summary>
	/// iphoneX 球员.
	/// </summary>
	[SerializeField]
	protected GameObject iphoneXBaller_;
	
	/// <summary>
	/// iphoneX 服装材质.
	/// </summary>
	[SerializeField]
	protected GameObject iphoneXDressMaterial_;

	/// <summary>
	/// 分享LOGO.
	/// </summary>
	[SerializeField]
	protected Image logoImage_;

	/// <summary>
	/// 分享完成按钮.
	/// </summary>
	[SerializeField]
	protected Button shareButton_;

	/// <summary>
	/// 返回按钮.
	/// </summary>
	[SerializeField]
	protected GameObject backButton_;

	/// <summary>
	/// Index of the card shown from cards_. It goes back to 0 after the last card, and click takes
	/// that 0 as the signal to close.
	/// </summary>
	private int counter;
	private Card[] cards_;
	bool b_flagOfIsDrawTen_;
	
	private void Start() {
		// Only the iPhoneX click button and the share button are wired here.
		iphoneXClickButton_.onClick.AddListener(click);
		shareButton_.onClick.AddListener(shareButton_click);
		logoImage_.gameObject.SetActive(false);
		shareButton_.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 加载数据.
	/// </summary>
	/// <param name="cards">Cards.</param>
	public void loadData(Card[] cards) {
		// The array form keeps the cards so click can go through them, starting with cards[0]. An
		// empty array fails at this index.
		b_flagOfIsDrawTen_ = true;
		iphoneX_.gameObject.SetActive(true);
		notIphoneX_.gameObject.SetActive(false);
		cards_ = cards;
		reload(cards[0]);
	}

	/// <summary>
	/// 加载数据.
	/// </summary>
	/// <param name="card">Card.</param>
	public void loadData(Card card) {
		iphoneX_.gameObject.SetActive(true);
		notIphoneX_.gameObject.SetActive(false);
		reload(card);
	}
	
	/// <summary>
	/// 重新加载.
	/// </summary>
	/// <param name="card">Card.</param>
	private void reload(Card card) {
	    // Turns background music off and starts three looping tracks. Each card shown restarts
	    // them, and click is where they stop.
	    CMM.current.backgroudMusic.enabled = false;
        CMM.current.playSoundEffectBackup1("Audio/signNewBallerBGMusic");
		CMM.current.soundEffectBackup1.loop = true;
        CMM.current.playSoundEffectBackup2("Audio/signNewBallerEffect1");
		CMM.current.soundEffectBackup2.loop = true;
        CMM.current.playSoundEffectBackup3("Audio/signNewBallerEffect");
		CMM.current.soundEffectBackup3.loop = true;
		iphoneXAvatarImg_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
		
		ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
		
		iphoneXClubImg_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
		iphoneXClubText_.text = GM.current.playerClub.name;
		iphoneXNameText_.text = card.name;

		GM.current.changeModelHead(iphoneXBaller_, card.resId);
		// A card with GK in any of its three position slots gets the goalkeeper kit. All others
		// get the outfield kit.
		if (card.footballerPosition1 == CardPostion.GK ||
		    card.footballerPosition2 == CardPostion.GK ||
		    card.footballerPosition3 == CardPostion.GK) {
			GM.current.signBallerChangeDress(GM.current.playerClub, iphoneXDressMaterial_, true);
		} else {
			GM.current.signBallerChangeDress(GM.current.playerClub, iphoneXDressMaterial_, false);
		}
	}
	
	/// <summary>
	/// 加载喇叭.
	/// </summary>
	void addDrawCardHorse(string FIFAAbilityLevel, string color, string cardName) {
		string channelId;
		int areaId = GM.current.playerClub.getAreaId();
		// The channel id is the club's area id, an equals sign and the channel, and the world post
		// builds its id the same way.
		channelId = areaId + "=" + ChatChannel.BigHorn;
		IMChat m_IMChat = GM.current.im;
		ChatData chatData = new ChatData();
		// One color wraps both the ability level and the card name in the rich-text message.
		chatData.message =  string.Format(l.localize("俱乐部签约了<color={0}>{1}</color>球星<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);	
		chatData.userNickName = GM.current.playerClub.name;
		chatData.channel = ChatChannel.BigHorn;
		chatData.channelId = channelId;
		m_IMChat.addChat(chatData, false);
		// The world-channel copy of the same message is sent 0.1 s later through this coroutine.
		StartCoroutine (addIEDrawCardHorse (FIFAAbilityLevel, color, cardName));
	}
	
	private IEnumerator addIEDrawCardHorse(string FIFAAbilityLevel, string color, string cardName) {
		yield return new WaitForSeconds(0.1f);

		string channelId;
		int areaId = GM.current.playerClub.getAreaId();
		channelId = areaId + "=" + ChatChannel.Wolrd;
		IMChat m_IMChat = GM.current.im;
		ChatData chatData = new ChatData();
		chatData.message =  string.Format(l.localize("俱乐部签约了<color={0}>{1}</color>球星<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);	
		chatData.userNickName = GM.current.playerClub.name;
		chatData.channel = ChatChannel.Wolrd;
		chatData.channelId = channelId;
		m_IMChat.addChat(chatData, false);
    }

	/// <summary>
	/// 点击按钮.
	/// </summary>
	private void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.soundEffectBackup1.loop = false;
        CMM.current.soundEffectBackup1.Stop();
		CMM.current.soundEffectBackup2.loop = false;
        CMM.current.soundEffectBackup2.Stop();
		CMM.current.soundEffectBackup3.loop = false;
        CMM.current.soundEffectBackup3.Stop();
		//进入游戏后判断音乐开启标记
		SysDiskData sysDiskData = DiskDataFactory.createFromDisk<SysDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_SysDiskData");
		// Without saved settings music comes back on. With them, a flag of 0 turns it on and any
		// other value leaves it off.
		if (sysDiskData != null) {
			if (sysDiskData.flagOfBackgroudMusic == 0) {
				CMM.current.backgroudMusic.enabled = true;
			} else {
				CMM.current.backgroudMusic.enabled = false;
			}
		} else {
			CMM.current.backgroudMusic.enabled = true;
		}
		
		// With three cards, clicks move counter to 1 and 2 and reload those cards. The third click
		// reaches 3, resets counter to 0 and closes. A board loaded with a single card leaves
		// cards_ null and closes on the first click.
		if (cards_ != null) {
			counter++;
			if (counter < cards_.Length) {
				reload(cards_[counter]);
			} else if (this != null) {
                counter = 0;
			}
		}else if (this != null) {
            counter = 0;
		}

		// Checked on every click, before the close, so the guide board can open even when more
		// cards remain.
		if(GM.current.playerClub.needGuide(6100) && !GM.current.playerClub.needGuide(6200)) {
			CMM.current.ui.show<GuideStep6_200>();
		}
		
		// Reached only when the card list is exhausted or was never set.
		if(counter == 0){
			transform.CCClose(true);
		}
	}

	/// <summary>
	/// 分享完成按钮
	/// </summary>
	private void shareButton_click() {
		// Before the wait, the logo is shown and the share and back buttons are hidden, so the
		// view on screen carries no controls.
		if (!logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(true);
		}
		if (shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(false);
		}
		if (backButton_.gameObject.activeSelf) {
			backButton_.gameObject.SetActive(false);
		}
		StartCoroutine(waitForScreenShot());
	}
	
	private IEnumerator waitForScreenShot() {
		// The view stays in that state for 1.7 s in total, with a 1.5 s notice, before the
		// controls return and the share-choice board opens.
		yield return new WaitForSeconds(0.2f);
		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
		yield return new WaitForSeconds(1.5f);
		if (!shareButton_.gameObject.activeSelf) {
			shareButton_.gameObject.SetActive(true);
		}
		if (logoImage_.gameObject.activeSelf) {
			logoImage_.gameObject.SetActive(false);
		}
		if (!backButton_.gameObject.activeSelf) {
			backButton_.gameObject.SetActive(true);
		}
		CMM.current.ui.show<ShareChooseSceneBoard>();
	}
}
