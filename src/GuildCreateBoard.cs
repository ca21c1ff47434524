/*
 * Runs the guild creation dialog. Awake wires the buttons to handlers, and Start loads the icon
 * table and shows a random icon. The left, right and random buttons move unionimageindex, and
 * every change goes through loadIconTab, which sets the image and stores that icon row's id in
 * unionID. Create checks the club level, then the name, then forbidden words, and opens a confirm
 * popup. Confirming checks the club's diamonds against costDiamond, then SendMsg sends the name
 * and unionID, stores the result and swaps to the guild info board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using System;

public class GuildCreateBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Button RandNameButton_;
	[SerializeField]
	protected Button RandUnionButton_;
	[SerializeField]
	protected Button CreateButton_;
	[SerializeField]
	protected Button CancelButton_;
	[SerializeField]
	protected Button CancelButtonX_;
	[SerializeField]
	protected Button LeftButton_;
	[SerializeField]
	protected Button RightButton_;
	[SerializeField]
	protected InputField GuildNameText_;
	[SerializeField]
	protected Image UnionImage_;

	private ushort unionimageindex;
	private const ushort minIndex = 0;
	/// <summary>
	/// Highest valid index into societyIconTab (Length - 1), set in Start; the left and right
	/// handlers wrap between 0 and this value.
	/// </summary>
	private ushort maxIndex;
	private SocietyIcons[] societyIconTab;
	/// <summary>
	/// Written only by loadIconData, so it always holds the id of the icon last shown, which
	/// SendMsg sends as supportClubId.
	/// </summary>
	private int unionID;//联盟id  
	public Transform parent_;
	private void Awake()
	{
		RandNameButton_.onClick.AddListener(OnRandNameClick);
		RandUnionButton_.onClick.AddListener(OnRandUnionClick);
		CreateButton_.onClick.AddListener(OnCreateClick);
		CancelButton_.onClick.AddListener(OnCancelClick);
		CancelButtonX_.onClick.AddListener(OnCancelClick);
		LeftButton_.onClick.AddListener(OnLeftClick);
		RightButton_.onClick.AddListener(OnRightClick);
	}

	IEnumerator Start()
	{
		//获取头像
		societyIconTab = CCEntityFactory.createBySource<SocietyIcons>();
		//获取头像总数
		maxIndex = (ushort)(societyIconTab.Length - 1);
		// The int overload of Random.Range excludes its upper bound, so the first icon index falls
		// in 0..maxIndex-1; with 5 icons, maxIndex is 4 and the start is 0 to 3.
		unionimageindex = (ushort)UnityEngine.Random.Range(minIndex, maxIndex);
		loadIconTab(unionimageindex);
		yield return new WaitForEndOfFrame();
	}
	#region 用户操作
	/// <summary>
	/// The same value is shown in the confirm text and compared with the club's diamonds in
	/// OnResetClick.
	/// </summary>
	private int costDiamond = 1000;
	//确定按钮
	private IEnumerator SendMsg()
	{
		SocietyWrapper societyWrap = new SocietyWrapper();
		societyWrap.name = GuildNameText_.text;
		societyWrap.supportClubId = unionID;
		// Waits for the server round trip; on a server error the coroutine stops and the board
		// stays open with nothing stored.
		yield return StartCoroutine(societyWrap.sync());
		if (societyWrap.hasServerError)
		{
			yield break;
		}
		// Local state is updated only after a successful sync, and only then does loginUnion run.
		societyWrap.syncToMemory();
		GM.current.im.loginUnion();
		// When parent_ is null nothing is closed and no info board opens, although the guild was
		// already created.
		if (parent_ != null)
		{
			UIExtend.CCClose(parent_, true);
			CMM.current.ui.show<GuildInfoBoard>().Show(GuildGoto.GuildInfo);
		}
		yield return new WaitForEndOfFrame();
	}
	//随机名字
	private void OnRandNameClick()
	{
		CMM.current.playSoundEffect("Audio/randomName");
		GuildRandomName[] guildRandomNameTab = CCEntityFactory.createBySource<GuildRandomName>();
		// The name table is split by type into first and second parts, and one random word from
		// each is joined, so "A" and "B" give "AB"; each part must have at least one row or the
		// indexing throws.
		GuildRandomName[] firstWords = guildRandomNameTab.Where(a => a.type == (int)GuildRandomNameType.名字部分一).ToArray();
		GuildRandomName[] secondWords = guildRandomNameTab.Where(a => a.type == (int)GuildRandomNameType.名字部分二).ToArray();
		string[] randomnames = new string[20];
		// Runs once and writes the generated name straight into the input field.
		for (int i = 0; i < 1; i++)
		{
			string firstWord = firstWords[UnityEngine.Random.Range(0, firstWords.Length)].word;
			string secondWord = secondWords[UnityEngine.Random.Range(0, secondWords.Length)].word;
			string randomname = firstWord + secondWord;
			randomnames[i] = randomname;
			GuildNameText_.text = randomnames[i];
		}
	}
	//随机头像
	private void OnRandUnionClick()
	{
		CMM.current.playSoundEffect("Audio/randomName");
		// Same exclusive upper bound as in Start: this picks from 0..maxIndex-1, while the arrow
		// buttons can reach maxIndex.
		unionimageindex = (ushort)UnityEngine.Random.Range(0, maxIndex);
		loadIconTab(unionimageindex);
	}
	//点击创建
	private void OnCreateClick()
	{
		// The checks run in order, and each failure shows a 1.5 second message and returns; only
		// the level check plays no warning sound.
		if (GM.current.playerClub.level < 15)
		{
			CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到15级后开放此功能"), 1.5f);
			return;
		}
		if (GuildNameText_.text.Trim() == "")
		{
			CMM.current.ui.showSingletonMessage(l.localize("输入的内容为空！"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		// Length counts characters of the untrimmed text, so leading or trailing spaces count
		// toward the seven-character limit.
		if (GuildNameText_.text.Length > 7)
		{
			CMM.current.ui.showSingletonMessage(l.localize("字符不要超过七个"), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		bool isWord = true;
		ForbidWord[] forbidword = CCEntityFactory.createBySource<ForbidWord>();
		for (int i = 0, length = forbidword.Length; i < length; i++)
		{
			// A substring match against any single forbidden entry rejects the name, so a
			// forbidden word inside a longer name also fails.
			if (GuildNameText_.text.Trim().Contains(forbidword[i].character))
			{
				isWord = false;
			}
		}
		if (!isWord)
		{
			CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		//拉起弹窗
		CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石创建公会么?"), costDiamond), ""
			).OnConfirm = () =>
			{
				// The diamond check happens only after the player confirms, not before the popup
				// opens.
				StartCoroutine(OnResetClick());
			};
	}
	protected IEnumerator OnResetClick()
	{
		// A balance equal to costDiamond passes; only a smaller balance opens the currency prompt
		// and stops.
		if (GM.current.playerClub.diamond < costDiamond)
		{
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
			yield break;
		}
		yield return StartCoroutine(SendMsg());
	}

	//关闭按钮
	private void OnCancelClick()
	{
		UIExtend.CCClose(transform, true);
	}
	//图标选择左移
	private void OnLeftClick()
	{
		// Wraps around: with maxIndex 4, pressing left at 0 goes to 4.
		if (unionimageindex > 0)
			unionimageindex--;
		else
		{
			unionimageindex = maxIndex;
		}
		loadIconTab(unionimageindex);
	}
	//图标选择右移
	private void OnRightClick()
	{
		// Wraps around: pressing right at maxIndex goes back to 0.
		if (unionimageindex < maxIndex)
			unionimageindex++;
		else
		{
			unionimageindex = 0;
		}
		loadIconTab(unionimageindex);
	}
	#endregion
	#region IconTab
	public void loadIconTab(int societyPrivilegeId)
	{
		StartCoroutine(loadSocietyIconTab(societyPrivilegeId));
	}

	/// <summary>
	/// Despite its name, societyPrivilegeId is used as an array position, so it must lie in
	/// 0..maxIndex.
	/// </summary>
	protected IEnumerator loadSocietyIconTab(int societyPrivilegeId)
	{
		SocietyIcons societyIcon = societyIconTab[societyPrivilegeId];
		loadIconData(societyIcon, societyPrivilegeId);
		yield return new WaitForEndOfFrame();
	}

	public void loadIconData(SocietyIcons societyIcon, int societyPrivilegeId)
	{
		// The sprite and unionID are set together, so the icon on screen and the id sent on
		// creation always match.
		UnionImage_.sprite = CMM.current.ui.createSprite<SocietyIcons>(societyIcon.societyResId);
		unionID = societyIcon.id;
	}
	#endregion
}
