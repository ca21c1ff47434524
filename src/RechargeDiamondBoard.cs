/*
 * Runs a VIP screen with two panels: a recharge panel with diamond purchase buttons and a VIP
 * progress bar, and a privilege panel that pages through VIP levels to show each level's gift
 * package and buy button. Start waits for the player club object, copies its per-level reward
 * flags, syncs payment data, fills the buttons and bar, and then calls changeBoard to show the
 * first panel. The state field picks the panel changeBoard shows next, and each call flips it.
 * vipLevel_ is the level being browsed: the arrow handlers move it, and loadPrivilege and buyClick
 * read it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UniLinq;
using UnityEngine.UI;

public class RechargeDiamondBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Text topRightExpsText_; // 右上角的文本显示

	[SerializeField]
	protected Text leftVIPLevel_; // 经验条左上角的vip等级(如VIP.1)

	[SerializeField]
	protected Image VIPText_; // VIP下的文本

	[SerializeField]
	protected CCLoadingBar vipExpBar_; // VIP上面的经验条

	[SerializeField]
	protected RectTransform contentTrans_;

	[SerializeField]
	protected Image diamondImage_; // 小钻石的图片

	[SerializeField]
	protected Button boardButton_; // 左下角的按钮

	[SerializeField]
	protected RectTransform boardPrivilege_; // 第一个面板(vip特权)

	[SerializeField]
	protected RectTransform boardRecharge_; // 第二个面板(vip充值)

	[SerializeField]
	protected RectTransform scrollPanal_; // 滚动的面板

	private ForwardBackArrowBoard forwardBackArrowBoard_;

	[SerializeField]
	protected Text boardPrivilegeText_; // 管理vip特权的文本

	[SerializeField]
	protected Text boardPrivilegeVIPLevel_; // 管理vip特权中vip后面显示等级

	[SerializeField]
	protected Text packageTitle_; // vip超值礼包xxx包含以下内容

	[SerializeField]
	protected Text originalPrice; // 原价

	[SerializeField]
	protected Text presentPrice; // 现价

	[SerializeField]
	protected RectTransform packageContentTrans_; // 礼包内容的父物体

	[SerializeField]
	protected Button buyBtn_; // 购买按钮

	[SerializeField]
	protected Image buyRedImage_; // 购买的红点图片

	[SerializeField]
	protected Image boardRedImage_; // 左下角按键的红点图片

	[SerializeField]
	protected Text leftVIPLevelText_; // 左箭头前的vip等级

	[SerializeField]
	protected Text rightVIPLevelText_; // 右箭头前的vip等级

	private int vipLevel_;

	/// <summary>
	/// Copy of playerClub.vipReward, where index 0 is VIP1. A 0 entry for an unlocked level lights
	/// the board red dot, and loadPrivilege sets it to 1 once that page is shown as buyable, so the
	/// copy records which pages were seen.
	/// </summary>
	private int[] redImages_;

	/// <summary>
	/// Only rushRedImage sets this to true; opening or paging the privilege panel sets it back to
	/// false.
	/// </summary>
	private bool isShowBoardRedImage;

	/// <summary>
	/// The privilege code indexes this array directly by VIP level, so entry n is read as level n's
	/// data.
	/// </summary>
	private VIPReward[] vipReward; // 全部的vip数据

	void Awake()
	{
		boardButton_.onClick.AddListener(boardvipPrivilegeClick);
		buyBtn_.onClick.AddListener(buyClick);
		itemBtn_.onClick.AddListener(itemClick);
	}

	[SerializeField]
	protected GameObject FX_; // 点击金箱子的特效

	[SerializeField]
	protected GameObject firstObject_; 
	[SerializeField]
	protected GameObject NoFirstObject_; 

	void Start()
	{
		loadData();

		// 注册戴钻石数据变化
		StartCoroutine(registerDataListener());
	}

	/// <summary>
	/// Polls once per frame until the player club exists, then subscribes; OnDestroy removes the
	/// same listener.
	/// </summary>
	private IEnumerator registerDataListener()
	{
		while(GM.current.playerClub == null)
		{
			yield return new WaitForEndOfFrame();
		}
		GM.current.playerClub.addEventListener(onDataChanged);
	}

	public void loadData()
	{
		StartCoroutine(load());
	}

	IEnumerator load()
	{
		// 等待玩家数据
		while(GM.current.playerClub == null)
		{
			yield return new WaitForEndOfFrame();
		}

		vipLevel_ = GM.current.playerClub.vipLevel;
		// Must be filled before the red-dot and panel code below, which indexes it by level.
		vipReward = CCEntityFactory.createBySource<VIPReward>();

		// 拷贝红点的信息
		redImages_ = new int[GM.current.playerClub.vipReward.Length];
		for(int i = 0; i < GM.current.playerClub.vipReward.Length; i++)
		{
			redImages_[i] = GM.current.playerClub.vipReward[i];
		}

		var payment = new PaymentWrapper(); // 充值
		yield return StartCoroutine(payment.sync()); // 充值
		if(payment.hasServerError) // 充值
		{
			// On a server error the coroutine stops here, so the buttons, bar and panels are never
			// filled and the arrow board is never created.
			yield break;
		}
		payment.syncToMemory(); // 充值

		// 加载钻石
		StartCoroutine(reloadBtn());

		// 添加VIP条
		StartCoroutine(reload(GM.current.playerClub.vipLevel, GM.current.playerClub.rechargeDiamond));

		// 加载充值面板
		boardPrivilege_.gameObject.SetActive(false);
		// 计算红点的状态
		rushRedImage();
		boardRedImage_.gameObject.SetActive(isShowBoardRedImage);
		boardRecharge_.gameObject.SetActive(true);

		// With the default state of 1 this shows the recharge panel and sets state to 0, so the
		// first press of boardButton_ opens the privileges.
		changeBoard();

		first648Active(); //first 648

	}

	/// <summary>
	/// Shows firstObject_ unless any entry from getiFirstLargess converts to 7, in which case
	/// NoFirstObject_ is shown instead; a non-numeric entry makes Convert.ToInt32 throw.
	/// </summary>
	private void first648Active(){
		bool show = true;
		string[]states = GM.current.playerClub.getiFirstLargess();
		if (states.Length != 0) {
			for (var i = 0; i < states.Length; i++) {
				if (Convert.ToInt32 (states [i]) == 7) {
					show = false;
					break;
				}
			}
		}
		firstObject_.SetActive (show);
		NoFirstObject_.SetActive (!show);
	}

	private int state = 1; // 0 特权面板，1充值面板
	/// <summary>
	/// Sets which panel the next changeBoard shows (1 recharge, 0 privilege); it only affects the
	/// first panel if called before load reaches changeBoard.
	/// </summary>
	public void loadBoard(int boardIndex)
	{
		state = boardIndex;
	}

	void OnDestroy()
	{
		if (GM.IsAlive && GM.current.playerClub != null) { // 存在不为空
			GM.current.playerClub.removeEventListener (onDataChanged);
		}
	}

	/// <summary>
	/// Lights the board dot if any unlocked level still has a 0 entry. For example, at level 3 with
	/// {1,0,1} index 1 sets it true. It never clears the flag, and redImages_ needs at least
	/// vipLevel entries.
	/// </summary>
	void rushRedImage()
	{
		// 该用VIP等级来循环
		for(int i = 1; i <= GM.current.playerClub.vipLevel; i++)
		{
			if(redImages_[i-1] == 0)
			{
				isShowBoardRedImage = true;
			}
		}
	}

	/// <summary>
	/// Refreshes only the recharge buttons and the progress bar; the browsed level and the
	/// privilege page stay as they are.
	/// </summary>
	void onDataChanged()
	{
		reload();
	}

	protected void reload()
	{
		StartCoroutine(reloadBtn());
		StartCoroutine(reload(GM.current.playerClub.vipLevel, GM.current.playerClub.rechargeDiamond));
	}
	
	/// <summary>
	/// Pairs the i-th Recharge of type 1, in source order, with the i-th RechargeDiamondBtnItem
	/// under boardRecharge_, so there must be at least as many button items as recharges.
	/// </summary>
	protected IEnumerator reloadBtn()
	{
		// 充值
		var recharges = CCEntityFactory.createBySource<Recharge>().Where(a => a.typeId == 1).ToArray(); // 属于第一类的
		if(recharges == null)
			yield break;

		var boards = boardRecharge_.GetComponentsInChildren<RechargeDiamondBtnItem>();
		for(var i = 0; i < recharges.Length; i++)
		{
			boards[i].loadData(recharges[i]);
		}
	}

	/// <summary>
	/// Finds the entry whose id equals the level and fills the bar toward the next entry's
	/// requirement. Example: level 3, 455 exp, next requirement 600 gives a bar of 455/600 and a
	/// text of 14 yuan (145/10, integer division), 145 exp and VIP.4.
	/// </summary>
	protected IEnumerator reload(int vipLevel, int diamondExp)
	{
		// 出现"VIP 0
		leftVIPLevel_.text = vipLevel.ToString();
		// VIP倍数比例
		VIPText_.sprite = CMM.current.ui.createSprite<VIPLevel>(vipLevel);

		for(int i = 0, cnt = vipReward.Length; i < cnt; i++)
		{
			// 当前VIP等级
			if(vipReward[i].id == vipLevel)
			{
				// 如果VIP等级小于25则继续充值
				if(i <= 24)
				{
					// Reading i+1 here means the array needs an entry past index 24.
					vipExpBar_.setValueMask(diamondExp, vipReward[i+1].requirement);
					topRightExpsText_.text = string.Format(
						"再充值<color=#ff0033>{0}</color>元，可获得<color=#ff0033>{1}</color>经验,即可成为 <color=#ff0033> VIP.{2}</color>",
						(vipReward[i+1].requirement-diamondExp)/10,
						(vipReward[i+1].requirement-diamondExp),
						vipLevel+1
					);
				}
				else // 如果等于25说明已经满经验值
				{
					// At the top the bar is drawn full, and the hint text and diamond icon are
					// hidden; nothing here shows them again.
					vipExpBar_.setValueMask(vipReward[i].requirement, vipReward[i].requirement);
					topRightExpsText_.gameObject.SetActive(false);
					diamondImage_.gameObject.SetActive(false);
				}
			}
		}

		yield return new WaitForEndOfFrame();
	}
	//===================== 以上是VIP经验条的显示 ====================//

	private void changeBoard() // 改变面板
	{
		if(forwardBackArrowBoard_ == null)
		{
			forwardBackArrowBoard_ = CMM.current.ui.show<ForwardBackArrowBoard>(transform);
			forwardBackArrowBoard_.backButton.onClick.AddListener(onBack);
			forwardBackArrowBoard_.forwardButton.onClick.AddListener(onForward);
		}

		// 显示充值面板
		if(state == 1)
		{
			boardPrivilege_.gameObject.SetActive(false);
			rushRedImage();
			boardRedImage_.gameObject.SetActive(isShowBoardRedImage);
			boardRecharge_.gameObject.SetActive(true);
			boardButton_.gameObject.GetComponentInChildren<Text>().text = "特权";

			// 箭头display false
			forwardBackArrowBoard_.gameObject.SetActive(false);

			// 更换状态
			state = 0;
		}
		else
		{
			// 箭头display true
			forwardBackArrowBoard_.gameObject.SetActive(true);

			boardPrivilege_.gameObject.SetActive(true);

			// 刷新红点图片状态
			isShowBoardRedImage = false;
			boardRedImage_.gameObject.SetActive(isShowBoardRedImage);

			// 根据玩家的VIP等级加载经验数据
			loadPrivilege(vipLevel_); // 传入管理面板的vipLevel_来实例化内容

			boardRecharge_.gameObject.SetActive(false);

			// 箭头按钮状态
			forwardBackArrowBoard_.backButton.gameObject.SetActive(true);
			forwardBackArrowBoard_.forwardButton.gameObject.SetActive(true);

			leftVIPLevelText_.text = "Lv." + (vipLevel_ - 1).ToString();
			rightVIPLevelText_.text = "Lv." + (vipLevel_ + 1).ToString();

			leftVIPLevelText_.gameObject.SetActive(true);
			rightVIPLevelText_.gameObject.SetActive(true);

			// 更换箭头按钮的文本
			boardButton_.gameObject.GetComponentInChildren<Text>().text = "充值";

			// 刷新内容
			if(vipLevel_ == 0) // 很比较小
			{
				// -1是初始值,+1是下一个等级
				boardPrivilegeVIPLevel_.text = (GM.current.playerClub.vipLevel + 1).ToString(); // 显示的是玩家的下一个VIP等级
				// A player at VIP0 sees the level 1 page, with the right arrow labelled Lv.2,
				// because loadPrivilege also maps 0 to 1.
				boardPrivilegeText_.text = vipReward[GM.current.playerClub.vipLevel + 1].memo;

				rightVIPLevelText_.text = "Lv." + (vipLevel_ + 2).ToString();

				leftVIPLevelText_.gameObject.SetActive(false);
				forwardBackArrowBoard_.backButton.gameObject.SetActive(false);
			}
			else if(vipLevel_ == 25) // 很比较大
			{
				boardPrivilegeVIPLevel_.text = GM.current.playerClub.vipLevel.ToString();
				boardPrivilegeText_.text = vipReward[GM.current.playerClub.vipLevel].memo;

				leftVIPLevelText_.text = "Lv." + (vipLevel_ - 1).ToString();

				rightVIPLevelText_.gameObject.SetActive(false);
				forwardBackArrowBoard_.forwardButton.gameObject.SetActive(false);
			}
			else // 中间两个值
			{
				boardPrivilegeVIPLevel_.text = GM.current.playerClub.vipLevel.ToString();
				boardPrivilegeText_.text = vipReward[GM.current.playerClub.vipLevel].memo;
			}
			state = 1; // 更换状态
		}
	}

	/// <summary>
	/// Resets browsing to the player's level before switching, so the privilege panel always opens
	/// on the player's own page.
	/// </summary>
	private void boardvipPrivilegeClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");

		vipLevel_ = GM.current.playerClub.vipLevel;
		changeBoard();
	}

	/// <summary>
	/// Never goes below 1. Example: from 2 it steps to 1, shows level 1's page, and hides the back
	/// arrow and left label, while the forward arrow is always shown again.
	/// </summary>
	private void onBack()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if(vipLevel_ > 1)
		{
			vipLevel_--;
		}

		if(vipLevel_ > 0){
			boardPrivilege_.gameObject.SetActive(true);

			// 刷新红点图片状态
			isShowBoardRedImage = false;
			boardRedImage_.gameObject.SetActive(isShowBoardRedImage);

			// 根据玩家的VIP等级加载经验数据
			loadPrivilege(vipLevel_); // 传入管理面板的vipLevel_来实例化内容

			boardRecharge_.gameObject.SetActive(false);

			// 改变显示面板中的VIP等级
			boardPrivilegeVIPLevel_.text = vipLevel_.ToString();
			boardPrivilegeText_.text = vipReward[vipLevel_].memo;
		
			// 设置箭头按钮上显示的VIP等级
			leftVIPLevelText_.text = "Lv." + (vipLevel_ - 1).ToString();
			rightVIPLevelText_.text = "Lv." + (vipLevel_ + 1).ToString();
		}
		if(vipLevel_ == 1)
		{
			// 按键设置
			forwardBackArrowBoard_.backButton.gameObject.SetActive(false);
			leftVIPLevelText_.gameObject.SetActive(false);
		}

		forwardBackArrowBoard_.forwardButton.gameObject.SetActive(true);
		rightVIPLevelText_.gameObject.SetActive(true);
	}

	/// <summary>
	/// From 0 the level jumps to 2, because level 0 was already showing level 1's page. Reaching 25
	/// hides the forward arrow, and that hidden arrow is what keeps the level from passing 25.
	/// </summary>
	private void onForward()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// 第一次如果是VIP0则运行下面条件
		if(vipLevel_ == 0)
		{
			vipLevel_++;
		}

		vipLevel_++;

		if(vipLevel_ < 26) { 
			boardPrivilege_.gameObject.SetActive(true);

			// 刷新红点图片状态
			isShowBoardRedImage = false;
			boardRedImage_.gameObject.SetActive(isShowBoardRedImage);

			// 根据玩家的VIP等级加载经验数据
			loadPrivilege(vipLevel_); // 传入管理面板的vipLevel_来实例化内容

			boardRecharge_.gameObject.SetActive(false);

			// 改变显示面板中的VIP等级
			boardPrivilegeVIPLevel_.text = vipLevel_.ToString();
			boardPrivilegeText_.text = vipReward[vipLevel_].memo;

			// 设置箭头按钮上显示的VIP等级
			leftVIPLevelText_.text = "Lv." + (vipLevel_ - 1).ToString();
			rightVIPLevelText_.text = "Lv." + (vipLevel_ + 1).ToString();
		}
		if(vipLevel_ == 25)
		{
			// 按键设置
			forwardBackArrowBoard_.forwardButton.gameObject.SetActive(false);
			rightVIPLevelText_.gameObject.SetActive(false);
		}
		forwardBackArrowBoard_.backButton.gameObject.SetActive(true);
		leftVIPLevelText_.gameObject.SetActive(true);

	}

	// 购买
	private void buyClick()
	{
		if(hasReceive)
		{
			CMM.current.ui.showSingletonMessage(l.localize("已购买"), 1.5f);
			return;
		}

		if(GM.current.playerClub.vipLevel > 0 &&  GM.current.playerClub.vipLevel >= vipLevel_)
		{
			var board = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",string.Format(l.localize("你要花费{0}钻石购买{1}超值礼包?"),vipReward[vipLevel_].presentPrice, vipReward[vipLevel_].parcel),"");
			board.OnConfirm = delegate {
				StartCoroutine(buyVip());
			};
		}
		else
		{
			CMM.current.ui.showSingletonMessage(l.localize("VIP等级未到达"), 1.5f);
		}
	}

	/// <summary>
	/// Sends the browsed level as the reward id. On success it shows the received item group, then
	/// reruns loadPrivilege so the button is redrawn from the player's reward flags.
	/// </summary>
	IEnumerator buyVip()
	{
		var  buyVIP = new BuyVIPRewardWrapper();
		buyVIP.vipRewardId = vipLevel_;

		yield return StartCoroutine (buyVIP.sync ());

		if (buyVIP.hasServerError) {
			yield break;
		}
		buyVIP.syncToMemory ();

		VipGiftItemConfirm confirm_ = CMM.current.ui.show<VipGiftItemConfirm> (transform);
		ItemGroup itemGroup = CCEntityFactory.create<ItemGroup> (buyVIP.nItemGroupId);

		StartCoroutine (confirm_.onLoadData (itemGroup));

		loadPrivilege (vipLevel_);
	}

	/// <summary>
	/// Only enables the effect; nothing in this class disables it again.
	/// </summary>
	public void SetActiveFx()
	{
		FX_.SetActive(true);
	}

	/// <summary>
	/// Written by every loadPrivilege call and read by buyClick.
	/// </summary>
	private bool hasReceive ;

	/// <summary>
	/// Set when loadPrivilege is passed 0 and read there to draw the buy button in its darkened
	/// state.
	/// </summary>
	private bool isVipLevel0; // 是不是VIP等级是0的状态

	//加载VIP的特权
	private void loadPrivilege(int vipLevel)
	{
		// 为自己制造的判断，最小是1这样避免数组越界。
		if(vipLevel == 0)
		{
			vipLevel = 1;
			isVipLevel0 = true;
		}

		// 设置标题、原价、现价
		packageTitle_.text = string.Format(l.localize("{0}包含以下内容："),vipReward[vipLevel].parcel);
		originalPrice.text = vipReward[vipLevel].originalPrice.ToString();
		presentPrice.text = vipReward[vipLevel].presentPrice.ToString();

		// 清除礼包内容的父物体下的内容
		packageContentTrans_.CCRemoveAllChildren();

		// 为每个子物体赋值
		for(int i = 0; i < vipReward[vipLevel].itemGroup.groupItems.Length; i++) // 数组的长度
		{
			// 加载物体的种类改称一个
			CMM.current.ui.show<FirstRechargeItem>(packageContentTrans_).loadData(vipReward[vipLevel].itemGroup.groupItems[i]);
		}

		int vipRewardRes = 0; // vip 奖励状态

		// 如果VIP等级大于0则从0开始
		if(vipLevel > 0)
		{
			vipRewardRes = GM.current.playerClub.vipReward[vipLevel-1];
		}
		else
		{
			vipRewardRes = GM.current.playerClub.vipReward[vipLevel]; // VIP0不点击
		}

		// 领取与未领取
		if(vipRewardRes > 0)
		{
			hasReceive = true;
		}
		else
		{
			hasReceive = false;
		}

		if(hasReceive) // 已经领取
		{
			buyBtn_.GetComponentInChildren<Text>().text = "已购买";
			buyBtn_.GetComponent<Image>().color = new Color(0,0,0);
			buyRedImage_.gameObject.SetActive(false);
		}
		else // 没领取
		{
			// 这个是初始化的vipLevel
			if(GM.current.playerClub.vipLevel >= vipLevel_)
			{
				buyBtn_.GetComponentInChildren<Text>().text = "购买";
				buyBtn_.GetComponent<Image>().color = new Color(1,1,1);

				// 可以购买的状态下且没有触发过vip_reward，则显示红点图片
				if(vipLevel > 0 && redImages_[vipLevel-1] == 0 && !isVipLevel0)
				{
					buyRedImage_.gameObject.SetActive(true);
				}
				// VIP0的状态
				else if(vipLevel == 0 && redImages_[vipLevel] == 0)
				{
					buyRedImage_.gameObject.SetActive(true);
				}
				else if(isVipLevel0)
				{
					buyBtn_.GetComponent<Image>().color = new Color(0,0,0); // 不能购买的状态
					buyRedImage_.gameObject.SetActive(false);
				}
				else
				{
					buyRedImage_.gameObject.SetActive(false); // 隐藏礼包的红点图片
				}
				// 把红点的状态存放在数组中
				if(vipLevel > 0)
				{
					// Marks the page as seen after the first buyable view, so its dot shows only
					// that once and rushRedImage stops counting it.
					redImages_[vipLevel-1] = 1;
				}
				else
				{
					redImages_[vipLevel] = 1;
				}
			}
			else // 这里是VIP值不够的时候就不显示红点图片
			{
				buyBtn_.GetComponentInChildren<Text>().text = "购买";
				buyBtn_.GetComponent<Image>().color = new Color(0,0,0); // 不能购买的状态
				buyRedImage_.gameObject.SetActive(false);
			}
		}
	}

	[SerializeField]
	protected Button itemBtn_;
	/// <summary>
	/// Opens a CommonTip for a fixed consume item id.
	/// </summary>
	public void itemClick()
	{
		CMM.current.ui.show<CommonTip>().loadData(ClassType.ConsumeItem, 7001);
	}
}
