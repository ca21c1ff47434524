/*
 * Drives one row of the main-task list. loadData fills title, description, progress and up to two
 * reward slots from a PRIVORAAsyncTaskMain, and keeps that task for the click handlers. The claim
 * button starts a coroutine that sends a reward request for the stored task, applies the reply to
 * memory and opens a confirm board linked to the parent PRIVORATaskBoard. The go-to button sends
 * the player to another screen or board action chosen by the task's gotoType. When needToRefresh
 * is set from outside, Update waits just over half a second and then asks the parent board to
 * reload the task list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATaskMainItem : PRIVORAMaskBehaviour{

	[SerializeField]protected Image itemAvatar_;
	
	[SerializeField]protected Button successButton_;
	
	[SerializeField]protected Text titleText_;
	[SerializeField]protected Text taskMainDescriptionText_;
	[SerializeField]protected Text progressText_;
	[SerializeField]protected Button goToButton_;
	
	
	/// <summary>
	/// First reward slot: count text, icon and award item, all filled from groupItems[0].
	/// </summary>
	[SerializeField]protected Text rewardGroupText1_;
	[SerializeField]protected Image rewardGroupImage1_;
	[SerializeField]protected PRIVORATaskAwardItem taskAwardItem1_;
	
	/// <summary>
	/// Second reward slot, filled from groupItems[1] only when the group has at least two items.
	/// </summary>
	[SerializeField]protected Text rewardGroupText2_;
	[SerializeField]protected Image rewardGroupImage2_;
	[SerializeField]protected PRIVORATaskAwardItem taskAwardItem2_;

	/// <summary>
	/// Quality borders behind each reward icon; loadData hides both first, and only item and card
	/// branches show them again.
	/// </summary>
	[SerializeField]protected Image bgBorder1_;
	[SerializeField]protected Image bgBorder2_;

	[SerializeField]protected Image itemObject_;
	/// <summary>
	/// Debris markers, shown only when a slot's reward is a design-scroll or consumable debris
	/// type.
	/// </summary>
	[SerializeField]protected Image debirsRewardGroupAvatar1_;
	[SerializeField]protected Image debirsRewardGroupAvatar2_;
	
	/// <summary>
	/// Optional "new" badge; loadData checks it for null before toggling, so a row without it still
	/// loads.
	/// </summary>
	[SerializeField]protected Image taskNewImage_;

	/// <summary>
	/// Set by loadData and read by both click handlers; while it is null the claim coroutine exits
	/// at once.
	/// </summary>
	protected PRIVORAAsyncTaskMain taskMain_;
	/// <summary>
	/// Set from outside to ask for a delayed list reload; Update clears it when the reload fires.
	/// </summary>
	public bool needToRefresh;
	public float elapsedTime_;
	
	void Awake()
	{
		
		// Listeners are added once here, so loadData can be called again without stacking extra
		// handlers.
		goToButton_.onClick.AddListener(goToClick);
		successButton_.onClick.AddListener(click);

	}
	
	public void loadData (PRIVORAAsyncTaskMain taskMain)
	{
		// Debris markers and borders are hidden before the branches run, so a marker or border
		// shown by an earlier call does not stay on for a reward type that never shows one.
		debirsRewardGroupAvatar1_.gameObject.SetActive(false);
		debirsRewardGroupAvatar2_.gameObject.SetActive(false);
		bgBorder1_.gameObject.SetActive(false);
		bgBorder2_.gameObject.SetActive(false);

		taskMain_=taskMain;
		titleText_.text = taskMain.taskMainTabs.taskCaption;
		taskMainDescriptionText_.text = taskMain.taskMainTabs.explain;
		// For reachType 1 through 10 the numerator is the fixed text 0 rather than
		// taskMain.progress; for example rateAdvance 5 shows "0 / 5".
		if (taskMain.taskMainTabs.reachType == 1 || taskMain.taskMainTabs.reachType == 2
		    || taskMain.taskMainTabs.reachType == 3 || taskMain.taskMainTabs.reachType == 4
		    || taskMain.taskMainTabs.reachType == 5 || taskMain.taskMainTabs.reachType == 6
		    || taskMain.taskMainTabs.reachType == 7 || taskMain.taskMainTabs.reachType == 8 
		    || taskMain.taskMainTabs.reachType == 9 || taskMain.taskMainTabs.reachType == 10)
		{
			progressText_.text = string.Format( DFCI.DFClocalize("0 / {0}"),taskMain.taskMainTabs.rateAdvance );

		}
		else
		{
			// Other reach types show live progress, e.g. progress 3 and rateAdvance 5 give "3 / 5"
			// after localization of the format.
			progressText_.text = string.Format( DFCI.DFClocalize("{0} / {1}"), taskMain.progress, taskMain.taskMainTabs.rateAdvance );

		}
		
		// A completed task swaps progress and go-to for the claim button; otherwise progress and
		// go-to are shown and the claim button is hidden.
		if(taskMain.state == PRIVORATaskMainState.Completed)
		{
			progressText_.gameObject.SetActive(false);
			goToButton_.gameObject.SetActive(false);
			successButton_.gameObject.SetActive(true);
		}
		else
		{
			progressText_.gameObject.SetActive(true);
			goToButton_.gameObject.SetActive(true);
			successButton_.gameObject.SetActive(false);
		}

		if (taskMain.taskMainTabs.isNew) {
			if(taskNewImage_ != null)
			{
				taskNewImage_.gameObject.SetActive(true);
			}
		} else {
			if (taskNewImage_ != null) {
				taskNewImage_.gameObject.SetActive(false);
			}
		}
	
		// Card records are loaded once up front and serve the soul-stone icon lookups in both
		// slots.
		PRIVORACard[] cards=PRIVORAEntityFactory.createBySource<PRIVORACard>();
		int cardResId=0;
		
		// groupItems must hold at least one item; the first slot always reads index 0.
		PRIVORAClassType classType=taskMain.taskMainTabs.itemGroup.groupItems[0].type;
		
		taskAwardItem1_.loadData ( taskMain.taskMainTabs.itemGroup.groupItems[0] );
		// The task's own avatar comes from the "Task/" sprite folder by the task's resId.
		itemAvatar_.sprite=CMM.current.ui.createSprite( "Task/", taskMain.taskMainTabs.resId );


		// Currency-like and counter types use one sprite per type and no quality border.
		if (classType == PRIVORAClassType.ClubExp || classType == PRIVORAClassType.Money || classType == PRIVORAClassType.Diamond||
			classType == PRIVORAClassType.TacticsMoney || classType == PRIVORAClassType.QualifyScore||
			classType == PRIVORAClassType.DoubleScore || classType == PRIVORAClassType.Energy||
			classType == PRIVORAClassType.PopularityNumbers || classType == PRIVORAClassType.LeagueCount||
			classType == PRIVORAClassType.SocietyCount || classType == PRIVORAClassType.ExpeditionMoney||
			classType == PRIVORAClassType.GoldenAwardsCount) 
		{
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType);
			bgBorder1_.gameObject.SetActive(false);

		}
		else if( classType==PRIVORAClassType.HonorCup )
		{
			// The honor-room record with the reward's id supplies the sprite resId; such a record
			// must exist, as its resId is read directly.
			PRIVORAHonorRoom honorRoom=PRIVORAEntityFactory.createBySource<PRIVORAHonorRoom>().FirstOrDefault(a=>a.id==taskMain.taskMainTabs.itemGroup.groupItems[0].id);
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType,honorRoom.resId);
			bgBorder1_.gameObject.SetActive(false);

		}else if( classType==PRIVORAClassType.PRIVORACardSoulStone )
		{
			PRIVORAItem item=PRIVORAEntityFactory.create(classType, taskMain.taskMainTabs.itemGroup.groupItems[0].id)as PRIVORAItem;
		
			// Soul stones take their icon from the card whose id equals the reward id, not from
			// the item's own resId, while the border still uses the item's quality.
			cardResId=cards.FirstOrDefault(a=>a.id==taskMain.taskMainTabs.itemGroup.groupItems[0].id).resId;
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType,cardResId);
			
			// The item's qualityId picks the NewItemColor sprite for both the border and the
			// quality frame.
			bgBorder1_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			
			itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
			bgBorder1_.gameObject.SetActive(true);

		}else if( classType==PRIVORAClassType.PRIVORAConsumeItem || classType==PRIVORAClassType.PRIVORAFetterLevelUpDebris)
		{
			PRIVORAItem item=PRIVORAEntityFactory.create(classType, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as PRIVORAItem ;
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType,item.resId);

			bgBorder1_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
			bgBorder1_.gameObject.SetActive(true);
		}else if(classType==PRIVORAClassType.PRIVORADesignScrollDebris || classType==PRIVORAClassType.PRIVORAConsumeItemDebris)
		{
			PRIVORAItem item=PRIVORAEntityFactory.create(classType, taskMain.taskMainTabs.itemGroup.groupItems[0].id) as PRIVORAItem ;
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType,item.resId);
			bgBorder1_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
			// Debris rewards add a DebrisColor marker picked by the same qualityId.
			debirsRewardGroupAvatar1_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
			debirsRewardGroupAvatar1_.gameObject.SetActive(true);
			bgBorder1_.gameObject.SetActive(true);

		}else if(classType==PRIVORAClassType.Card)
		{
			PRIVORACard card=PRIVORAEntityFactory.create<PRIVORACard> (taskMain.taskMainTabs.itemGroup.groupItems [0].id);
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite<PRIVORACard> (card.resId);
			// Card rewards take their border from the value getCardFIFAAbility returns for this
			// card, used as the NewItemColor index.
			var fa = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
			bgBorder1_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor,fa);
			bgBorder1_.gameObject.SetActive(true);

		}
		else {
			// Any other type uses the reward id itself as the icon key, with the border from the
			// item's qualityId.
			PRIVORAItem item=PRIVORAEntityFactory.create(classType, taskMain.taskMainTabs.itemGroup.groupItems[0].id)as PRIVORAItem;
			itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
			bgBorder1_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
			rewardGroupImage1_.sprite = CMM.current.ui.createSprite (classType,taskMain.taskMainTabs.itemGroup.groupItems[0].id);
			bgBorder1_.gameObject.SetActive(true);
		}

		// Count text is "X " plus the number, so 50 shows "X 50".
		rewardGroupText1_.text = "X " + taskMain.taskMainTabs.itemGroup.groupItems [0].number.ToString ();
		
		// Only the first two group items are displayed; any further items get no widgets here.
		if (taskMain.taskMainTabs.itemGroup.groupItems.Length >= 2) {
			rewardGroupText2_.gameObject.SetActive (true);
			rewardGroupImage2_.gameObject.SetActive (true);

			PRIVORAClassType classType2 = taskMain.taskMainTabs.itemGroup.groupItems [1].type;

			taskAwardItem2_.loadData (taskMain.taskMainTabs.itemGroup.groupItems [1]);

			if (classType2 == PRIVORAClassType.ClubExp || classType2 == PRIVORAClassType.Money ||
				classType2 == PRIVORAClassType.Diamond ||
				classType2 == PRIVORAClassType.TacticsMoney || classType2 == PRIVORAClassType.QualifyScore ||
				classType2==PRIVORAClassType.DoubleScore ||classType2 == PRIVORAClassType.Energy||
				classType2 == PRIVORAClassType.PopularityNumbers || classType2 == PRIVORAClassType.LeagueCount||
				classType2 == PRIVORAClassType.SocietyCount || classType2 == PRIVORAClassType.ExpeditionMoney||
				classType2 == PRIVORAClassType.GoldenAwardsCount) {
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2);
				bgBorder2_.gameObject.SetActive(false);

			} else if (classType2 == PRIVORAClassType.HonorCup) {
				
				PRIVORAHonorRoom honorRoom=PRIVORAEntityFactory.createBySource<PRIVORAHonorRoom>().FirstOrDefault(a=>a.id==taskMain.taskMainTabs.itemGroup.groupItems[1].id);
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2,honorRoom.resId);	

				bgBorder2_.gameObject.SetActive(false);
			} else if( classType2==PRIVORAClassType.PRIVORACardSoulStone )
			{
				PRIVORAItem item=PRIVORAEntityFactory.create(classType2, taskMain.taskMainTabs.itemGroup.groupItems[1].id)as PRIVORAItem;
				
				for(int i=0,length=cards.Length;i<length;i++)
				{
					cardResId=cards.FirstOrDefault(a=>a.id==taskMain.taskMainTabs.itemGroup.groupItems[1].id).resId;
				}
				
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2,cardResId);
				
				bgBorder2_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
				
				itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
				
				debirsRewardGroupAvatar2_.gameObject.SetActive(false);
				
				bgBorder2_.gameObject.SetActive(true);

			}else if( classType2==PRIVORAClassType.PRIVORAConsumeItem )
			{
				PRIVORAItem item=PRIVORAEntityFactory.create(classType2, taskMain.taskMainTabs.itemGroup.groupItems[1].id) as PRIVORAItem ;
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2,item.resId);
				
				bgBorder2_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
				
				itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
				
				bgBorder2_.gameObject.SetActive(true);
				
			}else if(classType2==PRIVORAClassType.PRIVORADesignScrollDebris || classType2==PRIVORAClassType.PRIVORAConsumeItemDebris)
			{
				PRIVORAItem item=PRIVORAEntityFactory.create(classType2, taskMain.taskMainTabs.itemGroup.groupItems[1].id) as PRIVORAItem ;
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2, item.resId);
				bgBorder2_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
				
				itemObject_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor,item.qualityId);
				
				// Slot-two debris rewards show their own DebrisColor marker, like slot one.
				debirsRewardGroupAvatar2_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
				debirsRewardGroupAvatar2_.gameObject.SetActive(true);
				bgBorder2_.gameObject.SetActive(true);
				
			} else {
				PRIVORAItem item=PRIVORAEntityFactory.create(classType2, taskMain.taskMainTabs.itemGroup.groupItems[1].id)as PRIVORAItem;
				
				bgBorder2_.sprite=CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
				
				rewardGroupImage2_.sprite = CMM.current.ui.createSprite (classType2,taskMain.taskMainTabs.itemGroup.groupItems[1].id);
				bgBorder2_.gameObject.SetActive(true);
			}
			rewardGroupText2_.text = "X " + taskMain.taskMainTabs.itemGroup.groupItems [1].number.ToString ();
		} else {
			// With a single reward, the second text and icon hide; bgBorder2_ and the second
			// debris marker remain hidden from the reset at the top.
			rewardGroupText2_.gameObject.SetActive (false);
			rewardGroupImage2_.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// isClicked blocks a second claim request while one is in flight; b_goToIsClick guards
	/// goToClick.
	/// </summary>
	private bool isClicked;
	private bool b_goToIsClick;
	
	/// <summary>
	/// The sound plays on every press, even when the coroutine then exits because a claim is
	/// already running.
	/// </summary>
	protected void click()
	{
		CMM.current.playSoundEffect ("Audio/hitButton");
		StartCoroutine(OnTaskMainItemClick());
	}
	/// <summary>
	/// Sends the claim for the stored task, then shows the reward board with the task's item group.
	/// </summary>
	protected IEnumerator OnTaskMainItemClick()
	{
		if( taskMain_ == null )yield break;
		// The flag is set before the first yield, so presses during the request wait return here.
		if( isClicked )yield break;
		isClicked = true;
		
		var msg = new PRIVORAGetTaskMainRewardGroupWrapper();
		msg.taskId = taskMain_.taskId;

		// The coroutine stays suspended here until the request finishes.
		yield return StartCoroutine (msg.sync());
		
		// On a server error the lock is released so the player can press claim again; nothing is
		// synced or shown.
		if(msg.hasServerError){
			
			isClicked = false;
			yield break;
			
		}
		
		// The reply is applied to memory before the board opens, so the board and task board see
		// updated data.
		msg.syncToMemory();
		PRIVORACommonConfirmBoard commonAwardBoard=CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine( commonAwardBoard.loadData(taskMain_.taskMainTabs.itemGroup) );
		// The parent task board is passed to the confirm board along with the award sound path.
		PRIVORATaskBoard taskboard = transform.GetComponentInParent<PRIVORATaskBoard>();
		commonAwardBoard.SetTask(taskboard,"Audio/commonAward");
		

		// The lock is held until the end of the frame, so a second press in the same frame is
		// still ignored.
		yield return new WaitForEndOfFrame();
		isClicked = false;
	}
	
	
	/// <summary>
	/// b_goToIsClick is set and cleared within this same call, so it only guards against re-entry
	/// while the switch runs.
	/// </summary>
	protected void goToClick()
	{
		if (b_goToIsClick) {
			return;
		}

		b_goToIsClick = true;
		
		CMM.current.playSoundEffect ("Audio/hitButton");
		PRIVORATaskBoard taskboard = GetComponentInParent<PRIVORATaskBoard>();


		// Cases 1, 4, 5, 6, 7 and 8 call the parent PRIVORATaskBoard, so the row must sit under
		// one for them; unlisted gotoType values only play the sound.
		switch(taskMain_.taskMainTabs.gotoType)
		{
		// Practice-style targets pass gotoType and gotoId through unchanged to GotoPractice.
		case 1:
		case 6:
		case 7:
			taskboard.GotoPractice(taskMain_.taskMainTabs.gotoType,taskMain_.taskMainTabs.gotoId, true);
			break;
		case 2:
			CMM.current.ui.show<PRIVORAGengYiShi>("Prefabs/UI/DressRoom/");
			break;
		case 3:
			CMM.current.ui.showScale<PRIVORAShopBoard>("Prefabs/UI/Shop/");
			break;

		case 4:
			taskboard.GotoQualitying();
			break;
		case 8:
			taskboard.GotoQualityingDouble();
			break;
		case 5:
			taskboard.GotoGuild(PRIVORAGuildGoto.GuildLeague);
			break;
		}
		b_goToIsClick = false;
	}
	
	IEnumerator updateToServer()
	{
		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// Reloads the main task list through the parent board; nothing happens when the row has no
	/// parent PRIVORATaskBoard.
	/// </summary>
	public void RefreshList()
	{
		
		PRIVORATaskBoard taskboard=GetComponentInParent<PRIVORATaskBoard>();
		if(taskboard!=null){
			taskboard.getTaskMainData();
		}
		
	}
	
	/// <summary>
	/// Time accumulates only while needToRefresh is set; at 60 frames per second (deltaTime about
	/// 0.0167) it first passes 0.5 after about 31 frames, then the timer and flag reset and the
	/// list reloads once.
	/// </summary>
	void Update()
	{
		if (needToRefresh) {
			elapsedTime_+=Time.deltaTime;
			if(elapsedTime_>0.5f)
			{
				needToRefresh=false;
				elapsedTime_=0f;
				RefreshList();
			}
		}


	}
	
}
