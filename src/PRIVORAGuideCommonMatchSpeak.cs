/*
 * Runs a tap-through guide dialogue. loadData takes a list of guide ids and shows the first line.
 * Each tap on handPosButton_ then shows the next line's text, speaker name and voice, and plays an
 * Animator action on a 3D model. The tap after the last line runs a finishing coroutine chosen by
 * the first id. refreshId and click share currentIndex as a cursor. The model is spawned in Start
 * only when the club can load the model and an assistant jersey is worn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IFix; using System;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAGuideCommonMatchSpeak : CCMaskBehaviour {

	[SerializeField] protected Button handPosButton_;

	[SerializeField] protected Text context_;
	[SerializeField] protected Text name_;


	[SerializeField] protected Transform role3D;
	public int[] guideIds_ = new int[0];
	/// <summary>
	/// Filled in Awake and searched by id in refreshId, so loadData must not run before Awake.
	/// </summary>
	protected PRIVORAGuideState[] guideStates_;

	//当前展示的index
	public int currentIndex = -1;
	private PRIVORAAssistantJerseyFashion assistantJersey;
	private GameObject real3DBallerObj_;
	/// <summary>
	/// Animator of the spawned model; it stays null when no jersey model is loaded, and exeAnimator
	/// then skips every Animator call.
	/// </summary>
	private Animator babydress;
	public bool isRealClose = false;

	protected  void Awake(){
		// When IFix reports this method patched, the patched wrapper runs and the body below is
		// skipped; each method here opens this way.
		if (IFix.WrappersManagerImpl.IsPatched(7309)) {
			IFix.WrappersManagerImpl.GetPatch(7309).__Gen_Wrap_2(this);
			return;
		}

		handPosButton_.onClick.AddListener (click);

		guideStates_ = PRIVORAEntityFactory.createBySource<PRIVORAGuideState> ();

	}

	void Start(){
		if (IFix.WrappersManagerImpl.IsPatched(7326)) {
			IFix.WrappersManagerImpl.GetPatch(7326).__Gen_Wrap_2(this);
			return;
		}

		if (!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel)
			return;
		
		assistantJersey = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
		if (assistantJersey == null)
			return;
		
		// The prefab path is built from the jersey's modelName under Prefabs/PRIVORADressingGirl/.
		GameObject real3DBallerObj_ = GameObject.Instantiate(PRIVORAGameManager.loadAsset<GameObject> ("Prefabs/PRIVORADressingGirl/" + assistantJersey.modelName));
		real3DBallerObj_.transform.SetParent (role3D.transform, false);

		if(real3DBallerObj_ != null)
		{
			//卡牌上阵界面展示
			real3DBallerObj_.GetComponent<DFCgirlClothChose>().changeClothMatch(assistantJersey);
			this.babydress = real3DBallerObj_.GetComponent<Animator>();
		}

	}


	protected virtual void click() {
		if (IFix.WrappersManagerImpl.IsPatched(7310)) {
			IFix.WrappersManagerImpl.GetPatch(7310).__Gen_Wrap_2(this);
			return;
		}
		
		// currentIndex is -1 before any ids are loaded, then steps through 0..Length-1 as lines
		// show. With 3 ids, loadData shows index 0 and taps show 1 and 2, leaving currentIndex at
		// 3. With no ids, -1 <= -1 calls refreshId, which does nothing at -1.
		if (currentIndex <= guideIds_.Length - 1) {
			refreshId ();
			return;
		}

		// Only the first tap after the last line finishes the guide; later taps while it waits
		// on the server do nothing.
		if (currentIndex == guideIds_.Length) {
			// Moving past Length makes both checks fail on later taps.
			currentIndex++;
			StartCoroutine (OnHandPosClick ());
		}
	}

	protected virtual void refreshId() {
		if (IFix.WrappersManagerImpl.IsPatched(5820)) {
			IFix.WrappersManagerImpl.GetPatch(5820).__Gen_Wrap_2(this);
			return;
		}
		
		if (currentIndex != -1) {
			var state = guideStates_.FirstOrDefault (a => a.id == guideIds_[currentIndex]);
			if (context_!=null)
			{
				
				context_.text = state.context;
				if (state.voice != null) {
					string voice = "Audio/BabyAudio/" + state.voice;
					CMM.current.PlaySoundEffectBaby (voice);
				}

				// For these two ids the context is a format string filled from
				// freeFirstDiamonDrawCard in per-user disk data keyed by channel, area and account
				// ids; without that data the raw context stays.
				if (state.id == 5130 || state.id == 112) {
					var getUserLocal = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(string.Format("{0}_{1}_{2}",CMM.current.gameConfig.channelId,CMM.current.user.areaId,CMM.current.user.accountId)+"_PRIVORAUserLocalDiskData");
		    
					if (getUserLocal != null)
					{
						context_.text = string.Format(state.context, getUserLocal.freeFirstDiamonDrawCard);
					}
				
				}
			
			}
			if (name_!=null)
			
			{
				
				name_.text = state.name;
			
			}
			// The animation runs as its own coroutine, so a quick tap can start the next line's
			// animation while this one still runs.
			StartCoroutine (exeAnimator(state.actionId,state.actionTime,state.waitTime));

			// Advanced after display, so currentIndex points at the next line to show.
			currentIndex++;

		}
	}

	public void loadData(int[] guideIds){
		if (IFix.WrappersManagerImpl.IsPatched(5819)) {
			IFix.WrappersManagerImpl.GetPatch(5819).__Gen_Wrap_7(this, guideIds);
			return;
		}
		
		this.guideIds_ = guideIds;
		// An empty array leaves currentIndex unchanged.
		if (guideIds_.Length >= 1) {
			currentIndex = 0;
		}
		refreshId ();
	}

	// 关闭对应音频
	private	 void closeBabyAudio(){
		if (IFix.WrappersManagerImpl.IsPatched(7315)) {
			IFix.WrappersManagerImpl.GetPatch(7315).__Gen_Wrap_2(this);
			return;
		}
		
		// Closes this guide's own transform as well as stopping the baby voice.
		this.transform.PRIVORAClose (true);

		if (CMM.current.soundEffectBaby.isPlaying) {

			CMM.current.soundEffectBaby.Stop ();

		}
	}


	protected IEnumerator OnHandPosClick(){
		if (IFix.WrappersManagerImpl.IsPatched(7311)) {
			yield return IFix.WrappersManagerImpl.GetPatch(7311).__Gen_Wrap_11(this);
			yield break;
		}
		
		// Every check reads only the first loaded id, which picks how the whole guide finishes.
		if (this.guideIds_ [0] == 10000) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(10000);
			CMM.current.ui.show<PRIVORAGuideStepPushPause>("Prefabs/UI/Guide/");
		
				DFCGM.current.SendGuideTaskId(10000);

			closeBabyAudio ();
		}

		if (this.guideIds_ [0] == 10003) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(10003);
			CMM.current.ui.show<PRIVORAGuideStepZhanShuOver> ("Prefabs/UI/Guide/");
			closeBabyAudio ();
		}
			// 结束引导信息上报
			
		    if (this.guideIds_ [0] == 10100) {

			DFCGM.current.PRIVORAPlayerClub.closeGuide(10100);

			// The task id is sent once the sync coroutine ends, whether or not it hit a server
			// error.
			yield return StartCoroutine(updateToServer("10100"));

			DFCGM.current.SendGuideTaskId (10100);
			closeBabyAudio ();

		}

		if (this.guideIds_ [0] == 1300) {
			
			DFCGM.current.PRIVORAPlayerClub.closeGuide(1300);

			yield return StartCoroutine(updateToServer("1300"));

			DFCGM.current.SendGuideTaskId (1300);
			closeBabyAudio ();
		}


		if (this.guideIds_ [0] >= 10500 && this.guideIds_ [0] <= 10502) {
			closeBabyAudio ();
		}

		if (this.guideIds_ [0] == 10403) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10403);
			DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10404);
			CMM.current.ui.show<PRIVORAGuideStepZhengXingTap> ("Prefabs/UI/Guide/");
			closeBabyAudio ();
		}

		if (this.guideIds_ [0] == 509) {
			CMM.current.ui.show<PRIVORAGuideStepJiaoLianJiNengTap> ("Prefabs/UI/Guide/");
			closeBabyAudio ();
		}
			

		yield return new WaitForEndOfFrame();
	}





	private IEnumerator updateToServer(string ids){
		if (IFix.WrappersManagerImpl.IsPatched(7316)) {
			yield return IFix.WrappersManagerImpl.GetPatch(7316).__Gen_Wrap_95(this, ids);
			yield break;
		}
		
		var task = new PRIVORAGuideNotForceWrapper ();
		task.guideIds = ids;
		yield return StartCoroutine (task.sync ());
		// On a server error the in-memory copy is left unchanged.
		if (task.hasServerError)
			yield break;
		task.syncToMemory ();
		yield	return new WaitForEndOfFrame();

	}

	protected IEnumerator exeAnimator(string actionId,float actionTime,float waitTime) {
		if (IFix.WrappersManagerImpl.IsPatched(5822)) {
			yield return IFix.WrappersManagerImpl.GetPatch(5822).__Gen_Wrap_561(this, actionId, actionTime, waitTime);
			yield break;
		}
		
		float stepWaitTime = 0f;
		// Waits use unscaled time, so they still run when Time.timeScale is zero. A waitTime of 0
		// skips the pre-delay, but the hold below uses <=, so even an actionTime of 0 lasts at
		// least one frame.
		if (waitTime > 0f) {
			while (stepWaitTime <= waitTime) {
				stepWaitTime += Time.unscaledDeltaTime;
				yield return new WaitForEndOfFrame();
			}

		} 
		// An actionId of "0" means no animation; any other value names an Animator bool, which is
		// set true for actionTime and then cleared.
		if (actionId != "0" && babydress != null) {
			babydress.SetBool (actionId, true);
		}

		stepWaitTime = 0f;
		while (stepWaitTime <= actionTime) {
			stepWaitTime += Time.unscaledDeltaTime;
			yield return new WaitForEndOfFrame();
		}
		if (actionId != "0" && babydress != null) {
			babydress.SetBool (actionId, false);
		}
	}
}
