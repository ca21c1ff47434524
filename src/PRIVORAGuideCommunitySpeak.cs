/*
 * Runs a tutorial dialog that shows a list of guide entries one per click, then runs a follow-up
 * action chosen by the first guide id. Awake loads every guide entry into guideStates_. loadData
 * stores the ids, and refreshId fills the text and plays the voice for the entry at currentIndex,
 * then moves the index on. Once the last entry is shown, a click starts OnHandPosClick, which may
 * sync finished ids to the server through updateToServer and open the next guide UI; most branches
 * end in closeBabyAudio, which closes the dialog and clears isClick. The GuideFetter10400 branch
 * instead prepares two teams and loads the core game scene through enterFetterGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.UI;
using DarkTonic.MasterAudio ;

public class PRIVORAGuideCommunitySpeak : PRIVORAMaskBehaviour {

	[SerializeField] protected Button handPosButton_;
	[SerializeField] protected Text context_ ;
	[SerializeField] protected Text name_ ;
	[SerializeField] protected Transform role3D;
	[SerializeField] private Image bg_ ;
	/// <summary>
	/// Every guide entry, filled once in Awake; refreshId looks entries up here by id.
	/// </summary>
	protected PRIVORAGuideState[] guideStates_;
	private PRIVORAAssistantJerseyFashion assistantJersey;
	public Action OnClick;
	private GameObject real3DBallerObj_ ;
	/// <summary>
	/// Guard that lets only one OnHandPosClick dispatch run at a time; it is set at the start of a
	/// dispatch and cleared by closeBabyAudio or by the GuideFetter10400 branch.
	/// </summary>
	private bool isClick;
	/// <summary>
	/// Keeps enterFetterGame from running twice; nothing in this class sets it back to false.
	/// </summary>
	private bool isEnterFetterGameing;

	/// <summary>
	/// 当前要显示的guideStates列表.
	/// </summary>
	public int[] guideIds_ = new int[0]; 

	/// <summary>
	/// 当前要显示的guideId下标值.
	/// </summary>
	public int currentIndex  = -1 ;

	/// <summary>
	/// Wiring the button here sends every press to click, and guideStates_ is filled before any
	/// loadData call can reach refreshId.
	/// </summary>
	protected void Awake() {
		handPosButton_.onClick.AddListener( click );
		guideStates_ = PRIVORAEntityFactory.createBySource<PRIVORAGuideState>();
	}


	void Start(){
		// The 3D assistant is spawned only when the club allows it and an assistant jersey is
		// worn; otherwise role3D stays empty.
		if(!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel)
			return;

		assistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
		if (assistantJersey == null)
			return;
		
		// The prefab path is built from the jersey's modelName, and SetParent with false keeps the
		// model's local transform relative to role3D.
		GameObject girlModel = GameObject.Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORADressingGirl/"+assistantJersey.modelName));
		girlModel.transform.SetParent(role3D.transform,false);
		if(girlModel!=null){
			DFCgirlClothChose PRIVORAClothChose = girlModel.GetComponent<DFCgirlClothChose>();
			// In the FetterGuide match type changeCloth receives 999 instead of 0.
			if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide) {
				PRIVORAClothChose.changeCloth(assistantJersey,999);
			}else{
				PRIVORAClothChose.changeCloth(assistantJersey,0);
			}
		}
	}
	/// <summary>
	/// 根据传入的受理id值回来 UIGUIDE列表. 
	/// </summary>
	/// <param name="guideIds">id数组.</param>
	public void loadData( params int[] guideIds  ) {
		// With an empty array currentIndex is not changed, so on a fresh dialog it stays -1 and
		// refreshId returns without touching the UI.
		guideIds_ = guideIds ;
		
		if(guideIds_.Length >=1){
			currentIndex = 0 ;
		}
		// The first entry is shown at once, which leaves currentIndex at 1 for the next click.
		refreshId();
	}

	/// <summary>
	/// [currentIndex]从guideIds_ 下标值来从guideStates_ 列表中获取 这个说明实体来更新这个界面.
	/// </summary>
	protected virtual void refreshId() {
		// -1 means no ids have been loaded yet.
		if( currentIndex == -1 ){
			return ;
		}
		
		// Each loaded id needs an entry in guideStates_, because the result is used below without
		// a null check.
		PRIVORAGuideState state = guideStates_.FirstOrDefault( a => a.id == guideIds_[ currentIndex] );
		if( context_ != null ){
			context_.text = state.context ;
			// Entries 1103, 10207 and 10300 hold format placeholders, filled with the club name,
			// the openLevel of lineup entry index 4, and fetterOpenName.
			if (guideIds_[currentIndex] == 1103) {
				context_.text = string.Format(state.context, DFCGM.current.PRIVORAPlayerClub.name);
			}

			if (guideIds_[currentIndex] == 10207) {
				context_.text = string.Format(state.context, DFCGM.current.PRIVORAPlayerClub.dFClineupList[4].openLevel);
			}

			if (guideIds_[currentIndex] == 10300) {
				context_.text = string.Format(state.context, DFCGM.current.PRIVORAPlayerClub.fetterOpenName);
			}
			// The voice clip plays only inside the context_ check, so a dialog without a context
			// text plays no voice; the clip path is the voice name under Audio/BabyAudio/.
			if (state.voice != null) {
				string audioPath = "Audio/BabyAudio/"+state.voice;
				CMM.current.PlaySoundEffectBaby(audioPath);
			}
		}

		if( name_ != null ){
			name_.text = state.name ;
		}

		// Ids 504, 505 and 506 make the background fully transparent (alpha 0), and nothing in
		// this class restores it.
		if (guideIds_[currentIndex] == 504 || guideIds_[currentIndex] == 505 || guideIds_[currentIndex] == 506) {
			this.bg_.color = new Color (0f, 0f, 0f, 0f);
		}

		// 并且递增索引值.
		currentIndex++ ; 
	}

	/// <summary>
	/// Example with three ids: loadData shows entry 0 and sets the index to 1, two clicks show
	/// entries 1 and 2 and leave it at 3, and the next click finds 3 &gt; 2 and starts the final
	/// action.
	/// </summary>
	protected virtual void click() {
		//如果不是最后一条GuideId，则继续显示下一条指导
		if( currentIndex <= guideIds_.Length- 1 ){
			refreshId();
			return ;
		}

		StartCoroutine(OnHandPosClick());
	}

	/// <summary>
	/// The action depends only on guideIds_[0], the first loaded id, and not on the entry shown
	/// last; the branches are separate if tests, and each uses the same guideIds_[0] value.
	/// </summary>
	protected IEnumerator OnHandPosClick(){
		// Repeated clicks while a dispatch (and any server sync inside it) is still running are
		// ignored.
		if (isClick) {
			yield break;
		}
		isClick = true;

		// The order matters: task 100 is reported, the sync of 100–103 is awaited, then the
		// coach-button guide is shown only if guide 200 has not been passed, and task 103 is
		// reported last.
		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide100) {
			DFCGM.current.SendGuideTaskId(100);

			yield return StartCoroutine(updateToServer("100,101,102,103"));

			if (!DFCGM.current.PRIVORAPlayerClub.passGuide((int)PRIVORAGuideStateType.Guide200)) {
				CMM.current.ui.show<PRIVORAGuideClickCoachBtn>("Prefabs/UI/Guide/").onLoad(false);				
			}

			DFCGM.current.SendGuideTaskId(103);
			closeBabyAudio ();
		}

		// These branches open the next pointer UI only when the guide that follows has not been
		// passed yet, and close this dialog either way.
		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide201) {
			if (!DFCGM.current.PRIVORAPlayerClub.passGuide((int)PRIVORAGuideStateType.Guide202)) {
				CMM.current.ui.show<PRIVORAGuideClickMainCoach>("Prefabs/UI/Guide/");
			}			
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide203) {
			if (!DFCGM.current.PRIVORAPlayerClub.passGuide((int)PRIVORAGuideStateType.Guide205)) {
				CMM.current.ui.show<PRIVORAGuideClickAssistantCoach>("Prefabs/UI/Guide/");
			}
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide206) {
			if (!DFCGM.current.PRIVORAPlayerClub.passGuide((int)PRIVORAGuideStateType.Guide207)) {
				CMM.current.ui.show<PRIVORAGuideClickBack>("Prefabs/UI/Guide/").load((int)PRIVORAGuideStateType.Guide207);
			}
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide300) {
			// Qualify panels are opened under CMM.current.uiStay rather than the default UI
			// parent.
			CMM.current.ui.show<PRIVORAGuideQualify_300>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide303) {
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide400) {
			CMM.current.ui.show<PRIVORAGuideQualify_401>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			DFCGM.current.SendGuideTaskId(400);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide500) {
			CMM.current.ui.show<PRIVORAGuideQualify_500>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide504) {
			CMM.current.ui.show<PRIVORAGuideQualify_506>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);

			// The panel appears first, and the dialog closes only after the sync of ids 400–505
			// has finished.
			yield return StartCoroutine(updateToServer("400,401,500,501,502,503,504,505"));

			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide506) {
			// Hands control to whatever the caller assigned to OnClick before the dialog closes.
			OnClick ();
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide600) {
			DFCGM.current.SendGuideTaskId(600);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide800) {
			DFCGM.current.SendGuideTaskId(800);
			CMM.current.ui.show<PRIVORAGuideQualify_800>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}
		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide802) {
			CMM.current.ui.show<PRIVORAGuideQualify_804>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}
		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide805) {				
			// isShowGuide806 is set before the 806 panel is shown.
			DFCGM.current.PRIVORAPlayerClub.isShowGuide806 = true;
			CMM.current.ui.show<PRIVORAGuideQualify_806>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide900) {
			CMM.current.ui.show<PRIVORAGuideQualify_902>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide903) {
			OnClick ();
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1000) {
			// Here the sync runs before the panel is shown and task 1000 is reported.
			yield return StartCoroutine(updateToServer("1000,1001"));
			CMM.current.ui.show<PRIVORAGuideQualify_1001>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			DFCGM.current.SendGuideTaskId(1000);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1010) {
			// Guide 1010 is closed locally before the 1011 pointer opens.
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1010);
			CMM.current.ui.show<PRIVORAGuideClick1011>("Prefabs/UI/Guide/");

			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1014) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1013);
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1014);
			CMM.current.ui.show<PRIVORAGuideClick1015>("Prefabs/UI/Guide/");
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1003) {
			yield return StartCoroutine(updateToServer("1002,1003"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1100) {
			// Saves the quality settings with appearance and yellow-card display turned on, then
			// opens the task guide.
			CloseQulityData();

			CMM.current.ui.show<PRIVORAGuideTask>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			DFCGM.current.SendGuideTaskId(1100);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1102) {
			if (!(DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))) {
				CMM.current.ui.show<PRIVORAGuideClickDailyBtn>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			}	
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1107) {
			CMM.current.ui.show<PRIVORAGuideTask>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
			DFCGM.current.SendGuideTaskId(1107);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1200) {
			yield return StartCoroutine(updateToServer("1200"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1300) {
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide1400) {
			CMM.current.ui.show<PRIVORAGuideBtnSet>("Prefabs/UI/Guide/",  CMM.current.uiStay.transform);
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10200 || guideIds_[0] == (int)PRIVORAGuideStateType.Guide10202) {
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10203) {
			yield return StartCoroutine(updateToServer("10203"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10204) {
			yield return StartCoroutine(updateToServer("10204,10205"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10206) {
			CMM.current.ui.show<PRIVORAGuideQualify_10206>("Prefabs/UI/Guide/");
			// guide10206 is set to true on the club before the sync starts, so it is set even if
			// the server reports an error.
			DFCGM.current.PRIVORAPlayerClub.guide10206 = true;
			yield return StartCoroutine(updateToServer("10206"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10207) {
			yield return StartCoroutine(updateToServer("10207"));
			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10300) {
			// When qualifyFetterOpen is false this branch only closes the dialog and clears
			// isClick.
			if(DFCGM.current.PRIVORAPlayerClub.qualifyFetterOpen){
				// The strategy-button pointer is skipped when guide 10301 has already been passed.
				if (!(DFCGM.current.PRIVORAPlayerClub.passGuide((int)PRIVORAGuideStateType.Guide10301))) {
					CMM.current.ui.show<PRIVORAGuideClickStrategyBtn>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
				}	
				closeBabyAudio ();
			} else {
				closeBabyAudio ();
			}
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.Guide10304) {
			if(DFCGM.current.PRIVORAPlayerClub.fetterOpen){
				// When fetterOpen is false only the dialog is closed and isClick is
				// cleared.
				yield return StartCoroutine(updateToServer("10300,10301,10302,10303,10304"));
				// The dialog closes before a new instance of this same class is opened for
				// GuideFetter10400, whose final click ends in the GuideFetter10400 branch below.
				closeBabyAudio ();
				//执行入口提示
				if (!(DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10400))) {
					CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[]{(int)PRIVORAGuideStateType.GuideFetter10400});
				}	
			} else {
				closeBabyAudio ();
			}
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.GuideFetter10400) {
			// FetterGuideState is cleared, and the fetter guides 10400–10419 are reset before the
			// practice match is entered.
			DFCGM.current.PRIVORAPlayerClub.FetterGuideState = false;
			DFCGM.current.PRIVORAPlayerClub.resetGuides(new int[]{(int)PRIVORAGuideStateType.GuideFetter10400,(int)PRIVORAGuideStateType.GuideFetter10401,
															(int)PRIVORAGuideStateType.GuideFetter10402,(int)PRIVORAGuideStateType.GuideFetter10403,
															(int)PRIVORAGuideStateType.GuideFetter10404,(int)PRIVORAGuideStateType.GuideFetter10405,
															(int)PRIVORAGuideStateType.GuideFetter10406,(int)PRIVORAGuideStateType.GuideFetter10407,
															(int)PRIVORAGuideStateType.GuideFetter10408,(int)PRIVORAGuideStateType.GuideFetter10409,
															(int)PRIVORAGuideStateType.GuideFetter10410,(int)PRIVORAGuideStateType.GuideFetter10411,
															(int)PRIVORAGuideStateType.GuideFetter10412,(int)PRIVORAGuideStateType.GuideFetter10413,
															(int)PRIVORAGuideStateType.GuideFetter10414,(int)PRIVORAGuideStateType.GuideFetter10415,
															(int)PRIVORAGuideStateType.GuideFetter10416,(int)PRIVORAGuideStateType.GuideFetter10417,
															(int)PRIVORAGuideStateType.GuideFetter10418,(int)PRIVORAGuideStateType.GuideFetter10419});
			// This branch does not call closeBabyAudio: the model is hidden and the dialog stays
			// while the loading board and scene load take over, so isClick is cleared directly.
			role3D.gameObject.SetActive(false);
			StartCoroutine(enterFetterGame());
			isClick = false;
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.GuideFetter10408) {
			// Guides 10408 and 10409 are closed together before the 10410 guide opens; the 10413
			// branch below closes 10413–10415 before opening 10416.
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10408);
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10409);
			CMM.current.ui.show<PRIVORAGuideFetter10410>("Prefabs/UI/Guide/");

			closeBabyAudio ();
		}

		if (guideIds_[0] == (int)PRIVORAGuideStateType.GuideFetter10413) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10413);
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10414);
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10415);
			CMM.current.ui.show<PRIVORAGuideFetter10416>("Prefabs/UI/Guide/");

			closeBabyAudio ();
		}

		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Closes this dialog's transform, stops the voice only if it is playing, and clears isClick so
	/// a later dispatch can run.
	/// </summary>
	private void closeBabyAudio(){
		UIDFCExtend.PRIVORAClose(this.transform,true);
		if(CMM.current.soundEffectBaby.isPlaying){
			CMM.current.soundEffectBaby.Stop ();
		}
		isClick = false;
	}

	/// <summary>
	/// Public entry that runs the final action at once, skipping any entries not yet shown.
	/// </summary>
	public void HandPosClick(){
		StartCoroutine(OnHandPosClick());
	}

	/// <summary>
	/// The ids travel as one comma-separated string; on a server error syncToMemory is skipped, so
	/// local guide state is not updated, yet the caller still goes on and closes the dialog.
	/// </summary>
	private IEnumerator updateToServer(string ids){
		PRIVORAGuideNotForceWrapper wrapper = new PRIVORAGuideNotForceWrapper();
		wrapper.guideIds = ids;
		yield return StartCoroutine(wrapper.sync());
		if(wrapper.hasServerError)
			yield break;

		wrapper.syncToMemory();
		yield return new WaitForEndOfFrame ();
	}

	public void CloseQulityData(){
		// Example: channelId 3, areaId 7 and accountId 42 give key "3_7_42"; the read uses
		// "3_7_42_PRIVORAQualitySetData", while saveResponse receives the bare key.
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAQualitySetData data = PRIVORADiskDataFactory.createFromDisk<PRIVORAQualitySetData>(key+"_PRIVORAQualitySetData");
		// The default settings are used only when nothing was found on disk.
		if(data==null){
			data = new PRIVORAQualitySetData();
			data.targetFrameRate = 45;
			data.timeScale = 1.0f;
			data.pixelLightCount = 1;
			data.shadowsCascades = 0;
			data.shadowDistance = 1.0f;
			data.blendWeights = 0;
			data.vSyncCount = 0;
			data.lodBias = 0.3f;
			data.maximumLODLevel = 0;
			data.particleRaycastBudget = 0;
			data.isLight = 0;
			data.isSkill = 0;
			data.isSlowCamera = 0;
			data.isCelebrateCamera = 0;
			data.isUIAnimator = 0;
		}
		// Whether the data was loaded or newly built, both flags end at 1 and both live display
		// switches are turned off before saving.
		data.isAppearance = 1;
		data.isYellowCard = 1;
		DFCGM.current.showAppearence = false;
		DFCGM.current.showYellowCard = false;
		data.saveResponse(key);
	}

	/// <summary>
	/// Builds team A from fetter NPC lineup 1 plus card 480 and team B from lineup 11, stores both
	/// on the club, sets the FetterGuide match type and loads the core game scene.
	/// </summary>
	private IEnumerator enterFetterGame(){
		if (isEnterFetterGameing) {
			yield break;
		}
		isEnterFetterGameing = true;
		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
		// The loading board is shown first and then stays for 0.7 seconds before any team data is
		// built.
		yield return new WaitForSeconds (0.7f);
		var araLineup = PRIVORAEntityFactory.create<DFCNPCTeamFetter>(1);
		var cards = new List<PRIVORACard>();
		for (int j = 0; j < araLineup.cardStartingIds.Length ; j++) {
			var card = PRIVORAEntityFactory.create<PRIVORACard>(araLineup.cardStartingIds[j]);
			// Each starting card gets an empty item set from getNullLineupItem.
			card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
			cards.Add(card);
		}

		// Card 480 is appended after all starting cards, so team A has one card more than lineup 1
		// has starting ids.
		var araCard = PRIVORAEntityFactory.create<PRIVORACard>(480);
		araCard.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
		cards.Add(araCard);
		DFCGM.current.PRIVORAPlayerClub.lineup = araLineup.cloneField<PRIVORALineup>();
		DFCGM.current.PRIVORAPlayerClub.cards = cards.ToArray();
		// Fixed practice values: 99999 match currency and 99 points for team A.
		DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = 99999 ;
		PRIVORATeamData teamData = new PRIVORATeamData();
		teamData.name = DFCGM.current.PRIVORAPlayerClub.name;
		teamData.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
		teamData.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
		teamData.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
		var tempRank  = 99 ;
		teamData.points = tempRank;
		teamData.lineup = DFCGM.current.PRIVORAPlayerClub.lineup;
		// cardStartingIds is rebuilt as a new array holding the same ids as araLineup, element by
		// element.
		teamData.lineup.cardStartingIds = new int[araLineup.cardStartingIds.Length];
		for (int j = 0; j < araLineup.cardStartingIds.Length ; j++) {
			teamData.lineup.cardStartingIds[j] = araLineup.cardStartingIds[j];
		}
		// matchAttrs is cleared before it is copied below, so team A carries a null matchAttrs.
		DFCGM.current.PRIVORAPlayerClub.matchAttrs = null;
		//baby 替换field
		teamData.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
		teamData.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
		teamData.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
		teamData.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
		teamData.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
		teamData.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
		teamData.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;
		teamData.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;

		DFCGM.current.PRIVORAPlayerClub.teamDataA = teamData;

		//B队
		var npcLienup   =  PRIVORAEntityFactory.create<DFCNPCTeamFetter>(11);
		cards.Clear();
		for (int j = 0; j < npcLienup.cardStartingIds.Length ; j++) {
			var card = PRIVORAEntityFactory.create<PRIVORACard>(npcLienup.cardStartingIds[j]);
			// Team B cards are shallow copies made before their items are replaced; team A cards
			// are used as created.
			card = card.ShallowCopy();
			card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
			cards.Add(card);
		}
		var npcTeamData = new PRIVORATeamData();
		npcTeamData.id = npcLienup.id ;
		npcTeamData.name =  "羁绊训练";
		npcTeamData.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
		npcTeamData.jerseyId =  DFCGM.current.PRIVORAPlayerClub.jerseyId ;
		// Team B starts with the club's own jersey id, so when both teams resolve to the same
		// colour type B switches to that jersey's backupId.
		if (DFCGM.current.PRIVORAPlayerClub.teamDataA.jersey.colorType == npcTeamData.jersey.colorType) {
			npcTeamData.jerseyId = npcTeamData.jersey.backupId;
		}
		npcTeamData.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
		npcTeamData.points = 10 ;
		npcTeamData.lineup = npcLienup ;
		DFCGM.current.PRIVORAPlayerClub.npcCards = cards.ToArray();
		// Each NPC card is bound to team B's data.
		foreach(var card in DFCGM.current.PRIVORAPlayerClub.npcCards){
			card.setTeam(npcTeamData);
		}
		DFCGM.current.PRIVORAPlayerClub.teamDataB =  npcTeamData ;
		DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.FetterGuide ;

		// The items are split and the global match type, loading flag, countdown time and core
		// game settings are all set before the scene load, which comes last.
		DFCGM.current.PRIVORAPlayerClub.splitItems ();
		PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.FetterGuide;
		DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;
		DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = DateTime.Now;
		DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard = false;
		DFCGM.current.refreshCoreGameSettings();
		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
	}
}
