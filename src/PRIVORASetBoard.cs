/*
 * Runs the settings panel. Start wires every button, hides or shows some by debug state and login
 * type, and loads quality and system settings into setData. It then asks the server whether redeem
 * codes are open and only after a good reply finishes the layout. Both settings objects are read
 * from disk at most once per board, under a key built from channel, area and account id, and
 * written back on close or reset. Account deletion passes through a confirmation board, with
 * isClick keeping a second request from starting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASetBoard : PRIVORAMaskBehaviour
{
	[SerializeField] private Button noticeBtn_;
	[SerializeField] private Button phoneBindingBtn_;
	[SerializeField] private Button changeAccountBtn_;
	[SerializeField] private Button identityBindBtn_;
	[SerializeField] private Button redeemCodeBtn_;
	[SerializeField] protected Button closeBtn_;
	[SerializeField] protected Button defaultButton;
	[SerializeField] protected DFCUISetControler setData;

	/// <summary>
	/// Set true and back to false inside one call of onSetShow, onDefault or closeClick, so only
	/// code run during those calls can see it true.
	/// </summary>
	[HideInInspector]
	public bool loadBusy;
	
	[SerializeField] private Button testHeartBeatBtn_;
	[SerializeField] protected Button languageButton_;
	[SerializeField] protected Button resolutionButton_;
	[SerializeField] protected Button bossKeyButton_;
	[SerializeField] protected Button exitButton_;
	[SerializeField] protected Button deleteButton_;
	/// <summary>
	/// Blocks repeat delete requests; cleared on cancel or when IEDelete ends, whether or not the
	/// server fails.
	/// </summary>
	private bool isClick;
	private PRIVORAQualitySetData qualitySetData_;
	private PRIVORASysDiskData sysDiskData_;
	private string soleStr;
	/// <summary>
	/// Chosen in GetAccountInfo and handed to the phone binding board; until that runs it keeps the
	/// enum's default value.
	/// </summary>
	private PRIVORABindingType type;
	private void Awake(){
		// Start also shows this button only outside debug, so in debug it stays hidden.
		if (CMM.current.getDebugState () && redeemCodeBtn_!=null) {
			redeemCodeBtn_.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Unity runs Start as a coroutine, so everything after the redeem-state request waits for the
	/// server reply.
	/// </summary>
	private IEnumerator Start()
	{
		DFCGM.current.setBoard = this;
		noticeBtn_.onClick.AddListener(noticeClick);
		phoneBindingBtn_.onClick.AddListener(phoneBindingClick);

		changeAccountBtn_.onClick.AddListener(changeAccountClick);
		identityBindBtn_.onClick.AddListener(identityBindClick);

		redeemCodeBtn_.onClick.AddListener(redeemCodeClick);

		closeBtn_.onClick.AddListener(closeClick);
		defaultButton.onClick.AddListener(onDefault);
		testHeartBeatBtn_.onClick.AddListener(onTestHeartBeat);
		languageButton_.onClick.AddListener(onLanguageClick);
		resolutionButton_.onClick.AddListener(onResolutionClick);
		bossKeyButton_.onClick.AddListener(onBossKeyClick);
		exitButton_.onClick.AddListener(onExitClick);
        deleteButton_.onClick.AddListener(onDeleteClick);
        
        // Resolution and exit come back only after a good redeem-state reply; bossKey,
        // changeAccount and phoneBinding stay hidden here.
        changeAccountBtn_.gameObject.SetActive(false);
        phoneBindingBtn_.gameObject.SetActive(false);
        resolutionButton_.gameObject.SetActive(false);
        bossKeyButton_.gameObject.SetActive(false);
        exitButton_.gameObject.SetActive(false);
		// A good redeem-state reply hides this button again further down, so it is left visible
		// only when that request fails.
		identityBindBtn_.gameObject.SetActive(!CMM.current.getDebugState() && CMM.current.loginType!=CMLoginType.Visitor);
		deleteButton_.gameObject.SetActive (CMM.current.getDebugState ());
		// Settings load before the request, so the panel shows values even when the server fails.
		onSetShow();

        var openStateWrapper = new PRIVORARedeemCodeOpenStateWrapper();
        yield return StartCoroutine(openStateWrapper.sync());
        // On error the rest is skipped: resolution and exit stay hidden and no guidance board
        // opens.
        if(openStateWrapper.hasServerError)
		{
			yield break;
		}
        openStateWrapper.syncToMemory();
        // redeemState 0 hides the button; any other value shows it, except in debug.
        if (openStateWrapper.redeemState == 0) {
			redeemCodeBtn_.gameObject.SetActive (false);
		} else if(!CMM.current.getDebugState ()) {
			redeemCodeBtn_.gameObject.SetActive (true);
		}

        resolutionButton_.gameObject.SetActive(true);
        identityBindBtn_.gameObject.SetActive(false);
        exitButton_.gameObject.SetActive(true);
		// The weak guidance board opens only while guide 1402 is not passed and softGuideLevel is
		// false.
		if (!DFCGM.current.PRIVORAPlayerClub.passGuide (PRIVORASpecialGuide.PRIVORASpecialGuide1402)&& !DFCGM.current.PRIVORAPlayerClub.softGuideLevel) {
			CMM.current.ui.show<PRIVORAGuideCloseFunctionWeakGuidance>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
		}
	}

	public void onSetShow(){
		loadBusy = true;
		setData.reLoad (loadQulityData(), loadSysDiskData());
		loadBusy = false;
	}

	public void onTestHeartBeat(){
		PRIVORAPomeloManager.current.stopHeartBeatTest ();
	}

	public void onLanguageClick(){
		CMM.current.ui.show<PRIVORALanguageBoard>("Prefabs/UI/Set/");
	}

	public void onResolutionClick(){
		// sysDiskData_ is non-null here, as onSetShow in Start already ran loadSysDiskData, which
		// never returns null.
		CMM.current.ui.showPRIVORAScale<PRIVORASetResolutionBoard>("Prefabs/UI/Set/").loadData (sysDiskData_);
	}

	public void onBossKeyClick(){
		CMM.current.ui.showPRIVORAScale<PRIVORASetBossKeyBoard>("Prefabs/UI/Set/").loadData (sysDiskData_);
	}
	public void onExitClick(){
		CMM.current.quit();
	}
	public void onDeleteClick(){
		if (isClick) {
			return;	
		}
		isClick = true;
		// On confirm the flag stays set until IEDelete finishes.
		PRIVORAConfirmBoard myBoard =  CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", DFCI.DFClocalize("确定要删除账户吗？"), "");
		myBoard.OnConfirm = () =>{
			StartCoroutine (IEDelete ());
		};
		myBoard.OnCancel = () =>{
			isClick = false;
		};
	}
	/// <summary>
	/// Sends the club id for deletion; on success it clears isClick and starts IEcancelMatch, which
	/// ends in an account change.
	/// </summary>
	private IEnumerator IEDelete(){
		var deleteUser = new PRIVORADeleteUserWrapper ();
		deleteUser.clubId = DFCGM.current.PRIVORAPlayerClub.id;
		yield return StartCoroutine(deleteUser.sync());
		if(deleteUser.hasServerError) {
			isClick = false;
			yield break;
		}
		deleteUser.syncToMemory();
		isClick = false;
		StartCoroutine(IEcancelMatch ());
	}

	public void onDefault(){
		loadBusy = true;
		// Hands the cached objects to setData.deFault, then writes both to disk.
		setData.deFault(loadQulityData(), loadSysDiskData());
		setQulityData ();
		setSysDiskData ();
		loadBusy = false;
	}

	/// <summary>
	/// Saves both settings, then applies lighting in the core game, refreshes core-game settings
	/// and only then closes the board.
	/// </summary>
	public void closeClick(){
		loadBusy = true;
		setSysDiskData ();
		setQulityData ();
		loadBusy = false;
		settingCoreGame ();
		DFCGM.current.refreshCoreGameSettings ();
		UIDFCExtend.PRIVORAClose (this.transform, true);
	}
	private void settingCoreGame(){
		// Outside the core game scene no PRIVORACoreGameManager lighting is touched.
		if (CMM.current.CurrentSceneLevel != CMSceneLevel.PRIVORACoreGame) {
			return;
		}
		PRIVORACoreGameManager.current.settingLight ();
	}

	/// <summary>
	/// Lazy load: with channel "c1", area 3 and account 42 the key is "c1_3_42" and the disk name
	/// "c1_3_42_PRIVORAQualitySetData". When nothing is read, defaults are built (45 fps, time
	/// scale 1, LOD bias 0.3, all flags 0) but not saved here.
	/// </summary>
	public PRIVORAQualitySetData loadQulityData(){
		if (qualitySetData_ == null) {
			soleStr = string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
			qualitySetData_ = PRIVORADiskDataFactory.createFromDisk<PRIVORAQualitySetData>(soleStr+ "_PRIVORAQualitySetData");
			if (qualitySetData_ == null) {
				qualitySetData_ = new PRIVORAQualitySetData();
				qualitySetData_.targetFrameRate = 45;
				qualitySetData_.timeScale = 1f;
				qualitySetData_.pixelLightCount = 1;
				qualitySetData_.shadowsCascades = 0;
				qualitySetData_.shadowDistance = 1f;
				qualitySetData_.blendWeights = 0;
				qualitySetData_.vSyncCount = 0;
				qualitySetData_.lodBias = 0.3f;
				qualitySetData_.maximumLODLevel = 0;
				qualitySetData_.particleRaycastBudget = 0;
				qualitySetData_.isSkill = 0;
				qualitySetData_.isAppearance = 0;
				qualitySetData_.isSlowCamera = 0;
				qualitySetData_.isCelebrateCamera = 0;
				qualitySetData_.isYellowCard = 0;
				qualitySetData_.isWeakGuidance = 0;
				qualitySetData_.isFunctionWeakGuidance = 0;
				qualitySetData_.isUIAnimator = 0;
				// Flag 0 pairs with show = true, matching PRIVORAToggleSelectAppearence, where
				// isAppearance 0 sets showAppearence true.
				DFCGM.current.showUIAnimator = true;
				DFCGM.current.showSkill = true;
				DFCGM.current.showAppearence = true;
				DFCGM.current.showSlowCamera = true;
				DFCGM.current.showCelebrateCamera = true;
				DFCGM.current.showYellowCard = true;
			}
		}
		return qualitySetData_;
	}
	public void setQulityData(){
		// Does nothing until loadQulityData has filled the cache.
		if (qualitySetData_ == null) {
			return;
		}
		soleStr = string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		// saveResponse receives the base key without the "_PRIVORAQualitySetData" suffix used when
		// loading.
		qualitySetData_.saveResponse (soleStr);
	}
	/// <summary>
	/// Same lazy load as loadQulityData, but defaults are written at once and background music is
	/// switched on.
	/// </summary>
	public PRIVORASysDiskData loadSysDiskData(){
		if (sysDiskData_ == null) {
			soleStr = string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
			sysDiskData_ = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskData>(soleStr+ "_PRIVORASysDiskData");
			if (sysDiskData_ == null) {
				sysDiskData_ = new PRIVORASysDiskData();
				sysDiskData_.flagOfBackgroudMusic = 0;
				sysDiskData_.flagOfsoundEffect = 0;
				sysDiskData_.flagOfsoundEffectBackup1 = 0;
				sysDiskData_.flagOfsoundEffectBackup2 = 0;
				sysDiskData_.flagOfsoundEffectBackup3 = 0;
				sysDiskData_.flagOfsoundEffectBackup4 = 0;
				sysDiskData_.flagOfsoundEffectBackup5 = 0;
				sysDiskData_.flagOfsoundEffectBaby = 0;
				sysDiskData_.flagOfcommentary = 0;
				sysDiskData_.flagOfEnergy12 = 0;
				sysDiskData_.flagOfEnergy18 = 0;
				sysDiskData_.flagOfEnergy21 = 0;
				sysDiskData_.flagOfStore9 = 0;
				sysDiskData_.flagOfStore21 = 0;
				sysDiskData_.flagOfEnergyFull = 0;
				sysDiskData_.flagOfSkillPointFull = 0;
				sysDiskData_.flagOfOnLineRemind = 0;
				sysDiskData_.flagOfArenaMatch = 0;
				sysDiskData_.flagOfFullScreen = 0;
				sysDiskData_.flagOfBossKey = 0;
				sysDiskData_.saveResponse (soleStr);
                CMM.current.backgroudMusic.enabled = true;
			}
		}
		return sysDiskData_;
	}
	public void setSysDiskData(){
		if (sysDiskData_ == null) {
			return;
		}
		soleStr = string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		sysDiskData_.saveResponse (soleStr);
	}

	private void noticeClick()
	{
		// Closes this board before opening the notice board.
		UIDFCExtend.PRIVORAClose(this.transform, true);
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORALoginNoticeBoard>("Prefabs/UI/ClubInfo/");
	}
	
	private void phoneBindingClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Opens the binding board in the mode last chosen by GetAccountInfo.
		CMM.current.ui.show<PRIVORAAccountPhoneBindingBoard>("Prefabs/UI/Set/").LoadData(type);
		UIDFCExtend.PRIVORAClose(this.transform, true);
		
	}
	/// <summary>
	/// Queries bind state by cuid and sets type and button label: isBindUsername 0 gives Account;
	/// otherwise isBindPhone 1 gives Change; anything else gives Phone. Example: isBindUsername 1,
	/// isBindPhone 0 gives Phone.
	/// </summary>
	private IEnumerator GetAccountInfo(){
		var getAccountDevBindInfo = new PRIVORAGetAccountDevBindInfo();
		getAccountDevBindInfo.cuid = CMM.current.getCuid();
		yield return StartCoroutine(getAccountDevBindInfo.sync());
		// On error the binding button stays hidden and type is unchanged.
		if (getAccountDevBindInfo.hasServerError) {
			yield break;
		}
		getAccountDevBindInfo.syncToMemory();
		phoneBindingBtn_.gameObject.SetActive (true);
		if (getAccountDevBindInfo.isBindUsername == 0) {
			type = PRIVORABindingType.Account;
			phoneBindingBtn_.GetComponentInChildren<Text> ().text = "账号绑定";
		} else if (getAccountDevBindInfo.isBindPhone == 1) {
			type = PRIVORABindingType.Change;
			phoneBindingBtn_.GetComponentInChildren<Text> ().text = "更换手机";
		} else {
			type = PRIVORABindingType.Phone;
			phoneBindingBtn_.GetComponentInChildren<Text> ().text = "手机绑定";
		}
	}

	private void changeAccountClick()
	{
	}
	/// <summary>
	/// After deletion, waits for any queue wait board to cancel (or one frame), closes the match
	/// floating and start-notice boards, then re-reads the login config before DFCGM changes
	/// account.
	/// </summary>
	private IEnumerator  IEcancelMatch(){

		PRIVORAQualifyWaitBoard waitBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAQualifyWaitBoard> ();
		if (waitBoard != null) {
			yield return waitBoard.IEcancelClick ();
		} else {
			yield return null;
		}
		PRIVORAMatchFloatingBoard floatingBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchFloatingBoard> ();
		if (floatingBoard != null) {
			UIDFCExtend.PRIVORAClose(floatingBoard.transform, true);
		}

		PRIVORAMatchStartNoticeBoard matchNoticeBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard> ();
		if (matchNoticeBoard != null) {
			UIDFCExtend.PRIVORAClose(matchNoticeBoard.transform, true);
		}
		CMM.current.readLoginGameConfig ();
		DFCGM.current.changeAccount ();
	}


	private void identityBindClick(){
		CMM.current.playSoundEffect("Audio/hitButton");
		// Opens on top without closing this board, unlike the notice and redeem buttons.
		CMM.current.ui.show<PRIVORAIdentityBindingBoard>("Prefabs/UI/Set/");
	}

	private void redeemCodeClick()
	{
		UIDFCExtend.PRIVORAClose(this.transform, true);
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORARedeemCodeBoard>("Prefabs/UI/ClubInfo/");
	}
}
