/*
 * Runs the panel where the player picks bag items to decompose for an upgrade value. loadData and
 * the quality toggles filter the items handed over by the bag board to one quality and rebuild the
 * rows one per frame. Each new row selects itself through addItem, so a freshly loaded quality
 * starts with all shown rows selected. Confirming sends the selection to the server, shows the
 * returned items and closes the panel, telling the bag board to restore its decompose button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

//升阶面板
public class PRIVORAUpGrageBoard : PRIVORAToggleTabs 
{
	[SerializeField]protected RectTransform contentTrans_;
	[SerializeField]protected Button decomposeBtn;
	[SerializeField]protected Text selectNumTex;
	[SerializeField]protected Text getUpGrageNumTex;
	[SerializeField]protected Button closeBtn;
	[SerializeField]protected Text type_;
	[SerializeField]protected RectTransform board_;
	private PRIVORADebrisBagBoard privoRaDebrisBagBoard;
	private PRIVORAItem[] privoRaItems_;

	/// <summary>
	/// Items currently selected; this list, selectNumber and getUpGrageNumber are reset at the
	/// start of each reload.
	/// </summary>
	private List<PRIVORAItem> selectItem=new List<PRIVORAItem>();
	private int selectNumber;
	private int getUpGrageNumber;
	private IEnumerator reloadItems_;
	/// <summary>
	/// Set while a decompose request is running, so repeated confirms do not send it twice.
	/// </summary>
	private bool upGrageCLick;

	private void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	void Start () 
	{
		decomposeBtn.onClick.AddListener(decomposeClick);
		closeBtn.onClick.AddListener(closeClick);
	}

	/*切换加载*/
	public void loadData(PRIVORADebrisBagBoard board,PRIVORAItem[] privoRaItems)
	{
		privoRaDebrisBagBoard =board;
		privoRaItems_=privoRaItems;
		type_.text=privoRaDebrisBagBoard.type_.text;

		PRIVORAQualityTabUpGrage privoRaTabButton_= selectToggleTabs_.gameObject.GetComponentInChildren<PRIVORAQualityTabUpGrage>();
		if(privoRaTabButton_!=null)
		{
			DFCFIFAAbilityEnum dFCFIFAAbilityEnum=privoRaTabButton_.dFCFIFAAbilityEnum;
			// Lists only items whose qualityId equals the selected tab's ability enum as an int.
			PRIVORAItem[] selectIteam= privoRaItems_.Where(a=>a.qualityId==(int)dFCFIFAAbilityEnum).ToArray();
			// Stopping the earlier build keeps rows of a previous quality from being added after
			// the list is cleared.
			if(reloadItems_!=null)
			{
				StopCoroutine(reloadItems_);
			}
			reloadItems_=IEloadData(selectIteam);
			StartCoroutine(reloadItems_);
		}
	}
	/*动态升阶*/
	private IEnumerator IEloadData(PRIVORAItem[] items)
	{
		// Counters are zeroed before any rows are created, because each new row adds itself to the
		// selection as it loads.
		selectItem.Clear();
		selectNumber=0;
		getUpGrageNumber=0;
		UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_.transform);
		for (int index = 0; index < items.Length; index++) 
		{
			PRIVORAItem privoRaItem = items [index];
			// Props and skill books are shown only when their ispPobabilitye flag is set; other
			// item types are always shown.
			bool isPobability = true;
			if(privoRaItem.type==PRIVORAClassType.PRIVORACoreGameProp)
			{
				isPobability=((PRIVORACoreGameProp)privoRaItem).ispPobabilitye;
			}
			else if(privoRaItem.type==PRIVORAClassType.PRIVORACoreGameSkillBook)
			{
				isPobability=((PRIVORACoreGameSkillBook)privoRaItem).ispPobabilitye;
			}
			if(isPobability)
			{
				PRIVORAUpGrageItem _PRIVORADebrisBagItem= CMM.current.ui.show<PRIVORAUpGrageItem>("Prefabs/UI/Bag/",contentTrans_.transform);
				_PRIVORADebrisBagItem.loadData(this,privoRaItem);
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/*添加升阶道具*/
	public void addItem(PRIVORAItem privoRaItems)
	{
		 selectItem.Add(privoRaItems);
		 // Props and skill books add probability times number to the upgrade total, and other
		 // items add just their number. For example, a prop with probability 3 and number 2 adds
		 // 6, and armor with number 2 adds 2.
		 selectNumber=selectNumber+privoRaItems.number;
		if(privoRaItems.type==PRIVORAClassType.PRIVORACoreGameProp)
		{
			PRIVORACoreGameProp privoRaCoreGameProp=(PRIVORACoreGameProp)privoRaItems;
			getUpGrageNumber=getUpGrageNumber+privoRaCoreGameProp.probability*privoRaItems.number;
		}
		else if(privoRaItems.type==PRIVORAClassType.PRIVORACoreGameSkillBook)
		{
			PRIVORACoreGameSkillBook privoRaCoreGameSkillBook=(PRIVORACoreGameSkillBook)privoRaItems;
			getUpGrageNumber=getUpGrageNumber+privoRaCoreGameSkillBook.probability*privoRaItems.number;
		}
		else
		{
			getUpGrageNumber=getUpGrageNumber+privoRaItems.number;
		}
		 loadText();
	}
	/*删除升阶道具*/
	public void removeItem(PRIVORAItem privoRaItems)
	{
		// Mirrors addItem with the same per-type weighting, so the totals return to their earlier
		// values; Remove drops the first matching entry.
		selectItem.Remove(privoRaItems);
		selectNumber=selectNumber-privoRaItems.number;
		if(privoRaItems.type==PRIVORAClassType.PRIVORACoreGameProp)
		{
			PRIVORACoreGameProp privoRaCoreGameProp=(PRIVORACoreGameProp)privoRaItems;
			getUpGrageNumber=getUpGrageNumber-privoRaCoreGameProp.probability*privoRaItems.number;
		}
		else if(privoRaItems.type==PRIVORAClassType.PRIVORACoreGameSkillBook)
		{
			PRIVORACoreGameSkillBook privoRaCoreGameSkillBook=(PRIVORACoreGameSkillBook)privoRaItems;
			getUpGrageNumber=getUpGrageNumber-privoRaCoreGameSkillBook.probability*privoRaItems.number;
		}
		else
		{
			getUpGrageNumber=getUpGrageNumber-privoRaItems.number;
		}
		loadText();
	}
	/*加载文本*/
	private void loadText()
	{
		selectNumTex.text=selectNumber.ToString();
		getUpGrageNumTex.text=getUpGrageNumber.ToString();
	}
	/*分解按钮点击*/
	private void decomposeClick()
	{
		// When the summed number of selected items is zero or less, a message shows for 1.5
		// seconds instead of the confirm board.
		if(selectNumber<=0)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您未选择物品，请选择"),1.5f);
			return;
		}
		PRIVORAControllableConfirmBoard board= CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/",DFCI.DFClocalize("您确定要分解选中物品"),"");
		board.OnConfirm=()=>StartCoroutine(IEDecomposeClick(board));
	}
	/*加载分解道具*/
	private IEnumerator IEDecomposeClick(PRIVORAControllableConfirmBoard board)
	{

		// The flag is cleared only on a server error, since success closes the panel.
		if(upGrageCLick)
		{
			yield break;
		}
		upGrageCLick=true;
		string privoRaItemGroupId=DFCGM.current.PRIVORAPlayerClub.addPRIVORAItemGroupItems(selectItem.ToArray());
		PRIVORADecomposeUpGrageWrapper privoRaDecomposeUpGrageWrapper=new PRIVORADecomposeUpGrageWrapper();
		privoRaDecomposeUpGrageWrapper.upGrageItems=privoRaItemGroupId;
		yield return StartCoroutine(privoRaDecomposeUpGrageWrapper.sync());

		// On a server error the confirm board closes, but this panel stays open with its selection
		// and the flag is cleared so the player can retry.
		if(privoRaDecomposeUpGrageWrapper.hasServerError)
		{
			upGrageCLick=false;
			UIDFCExtend.PRIVORAClose(board.gameObject.transform,true);
			yield break;
		}

		privoRaDecomposeUpGrageWrapper.syncToMemory();
		UIDFCExtend.PRIVORAClose(board.gameObject.transform,true);
		PRIVORACommonConfirmBoard privoRaCommonConfirmBoard= CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		privoRaCommonConfirmBoard.setIsPlay(false);
		StartCoroutine(privoRaCommonConfirmBoard.loadData(privoRaDecomposeUpGrageWrapper.itemGroup));
		closeClick();

	}
	//关闭
	public void closeClick()
	{
		// loadData must have run first, because it sets the bag board reference.
		privoRaDebrisBagBoard.SetDecomPoseBtnAvtive();
		UIDFCExtend.PRIVORAClose(transform,true);
	}

	protected override void OnToggleClick(Toggle toggle,bool isOn) 
	{
		// Rebuilds the list for the tab under the toggle before the base class handles the toggle.
		PRIVORAQualityTabUpGrage privoRaTabButton_= toggle.gameObject.GetComponentInChildren<PRIVORAQualityTabUpGrage>();
		if(privoRaTabButton_!=null)
		{
			DFCFIFAAbilityEnum dFCFIFAAbilityEnum=privoRaTabButton_.dFCFIFAAbilityEnum;
			PRIVORAItem[] selectIteam= privoRaItems_.Where(a=>a.qualityId==(int)dFCFIFAAbilityEnum).ToArray();
			if(reloadItems_!=null)
			{
				StopCoroutine(reloadItems_);
			}
			reloadItems_=IEloadData(selectIteam);
			StartCoroutine(reloadItems_);
		}
		base.OnToggleClick(toggle,isOn);
	}
}
