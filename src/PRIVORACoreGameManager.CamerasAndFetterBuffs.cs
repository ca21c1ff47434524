/*
 * Applies skill buffs from one baller to another or to a whole team, then adjusts energy, max
 * energy or shield according to the buff's cardPropertyId and spends team points for active
 * skills. It also wakes nearby opponents' receive AIs on pass and shot events and rolls dribble
 * success against the best defender. The rest runs temporary slow-motion cameras (shoot, header,
 * corner, breakthrow): each open saves switchCameras.current in lastCurrentCamera, hides the
 * switcher, scales time and activates a cached camera, creating it on first use. A coroutine or a
 * close method then restores the saved camera, stops time scaling and reshows the switcher, so an
 * open must run before its close for the restore to be meaningful.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Collections.Concurrent;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher {

	/// <summary>
	/// Reads skills[0] with no length or null check, so passBaller must already own a first skill.
	/// Only buffs whose target is 1101 or 2107 reach receiveBaller; any other target is skipped.
	/// </summary>
	public void addBuffDelay(PRIVORABaller passBaller, PRIVORABaller receiveBaller){
        DFCBUFFWrapper[] buffs = passBaller.data.skills[0].buffs;
		if (buffs != null) {
			for(int t=0;t<buffs.Length;t++){
				DFCBUFFWrapper buffWrapper = buffs [t];

				if (buffWrapper != null) {
					// Each matching buff goes through the same three steps: apply the effect with
					// passBaller as source, store a clone() on the receiver, and show its flying
					// text.
					if (buffWrapper.target == 1101) {
						receiveBaller.addBuffEffect (passBaller, receiveBaller, buffWrapper,false);

						receiveBaller.addBuff (buffWrapper.clone ());

						receiveBaller.showBuffFlyingText (buffWrapper);
					}

					if (buffWrapper.target == 2107) {
						receiveBaller.addBuffEffect (passBaller, receiveBaller, buffWrapper,false);

						receiveBaller.addBuff (buffWrapper.clone ());

						if (buffWrapper.buff.cardPropertyId == 21) {
							// The amount is the receiver's own data.energyAdd, not a number
							// carried on the buff; isMinus only picks the direction.
							float value = receiveBaller.data.energyAdd;
							PRIVORABloodChangeType type = PRIVORABloodChangeType.ADD;
							if (buffWrapper.buff.isMinus) {
								type = PRIVORABloodChangeType.DECREASE;
							}
							receiveBaller.modifyEnergy (type, value ,false);
						}

						receiveBaller.showBuffFlyingText (buffWrapper);
					}
				}
			}
		}
	}


	public void addBuffToBFromA(PRIVORABaller aBaller, PRIVORABaller bBaller){
        // Returns with no effect when there is no first skill or the team can't afford it.
        // Example: consumePoint 3 with team points 2 returns here, while points 3 passes.
        if (aBaller.data.skills.Length == 0 || aBaller.data.skills [0] == null || aBaller.data.skills [0].consumePoint > aBaller.team.data.points)
			return;

		DFCBUFFWrapper[] buffs = aBaller.data.skills[0].buffs;
		if (buffs != null) {
			for(int t=0;t<buffs.Length;t++){
				DFCBUFFWrapper buffWrapper = buffs [t];

				if (buffWrapper != null) {
					// Only buffs with target 1 go to bBaller; a null or empty buff array skips
					// straight to the name text and the point cost.
					if (buffWrapper.target == 1) {
						bBaller.addBuffEffect (aBaller, bBaller, buffWrapper, false);

						bBaller.addBuff (buffWrapper.clone ());

						bBaller.showBuffFlyingText (buffWrapper);
					}
				}
			}
		}

			// The skill name is shown over aBaller even when no buff matched.
			string cardSkillNmae = aBaller.data.skills[0].name;
			aBaller.showActiveFlyingText (cardSkillNmae);

		if (aBaller.data.skills [0].consumePoint > 0) {
			// Negated so the += below subtracts. Example: points 5 and consumePoint 3 leave 2, and
			// Abs turns -3 back into 3 for the "-" floating text.
			int consumePoints = -aBaller.data.skills [0].consumePoint;
			PRIVORAGamePoint gamePoint = PRIVORACoreGameManager.current.gamePoint;

			// The cost animation plays only for teamA and only while the point widget exists and
			// is active; the deduction happens either way.
			if (gamePoint != null && gamePoint.gameObject.activeSelf && aBaller.team == PRIVORACoreGameManager.current.teamA) {
				StartCoroutine (gamePoint.floatingTextAnimation (Mathf.Abs (consumePoints), "-"));
			}

			aBaller.team.data.points += consumePoints;
		}
	}


    /// <summary>
    /// Applies only buffs whose buff.id equals buffId, whatever their target; several wrappers with
    /// the same id are each applied. Like addBuffDelay it needs skills[0] to exist.
    /// </summary>
    public void addDefineBuffDelayToDefineBaller(PRIVORABaller passBaller, PRIVORABaller receiveBaller, int buffId)
    {
        DFCBUFFWrapper[] buffs = passBaller.data.skills[0].buffs;
        if (buffs != null)
        {
            for (int t = 0; t < buffs.Length; t++)
            {
                DFCBUFFWrapper buffWrapper = buffs[t];

                if (buffWrapper != null && buffWrapper.buff.id == buffId)
                {
                    receiveBaller.addBuffEffect(passBaller, receiveBaller, buffWrapper, false);

                    receiveBaller.addBuff(buffWrapper.clone());

                    receiveBaller.showBuffFlyingText(buffWrapper);

                }
            }
        }
    }

	[IFix.Core.IDTag(0)]
	//给队友加上被动技能buff
	public void addFetterBuff(PRIVORABaller b,DFCBUFFWrapper buffWrapper){
        // The baller is both source and receiver, so the buff counts as self-applied.
        b.addBuffEffect(b, b, buffWrapper, false);
		b.addBuff(buffWrapper.clone());
		b.showBuffFlyingText(buffWrapper);
		//如果是直接影响气相的被动技能，将value添加到球员的气力值上
		int propertyId = buffWrapper.buff.cardPropertyId;
		if(propertyId == 21){
			// Energy is added only when forbitNormalEnergyAddPer is at most 0 or at least 1.5; a
			// value strictly between, such as 0.5, skips the change while the buff itself stays
			// applied.
			if(b.data.forbitNormalEnergyAddPer<=0f||b.data.forbitNormalEnergyAddPer>=1.5f)
			{
				float energyChange = b.data.energyAdd;
				PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
				if(buffWrapper.buff.isMinus){
					changeType = PRIVORABloodChangeType.DECREASE;
				}
				b.modifyEnergy(changeType,energyChange,false);
			}
		}else if(propertyId == 28){
			// The signed scoreExtraDemand feeds both the max and the current energy, and its sign
			// picks ADD or DECREASE. Example: -10 lowers the max by 10 and sends -10 with
			// DECREASE.
			float energyChange = b.data.scoreExtraDemand;
			PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
			if(energyChange < 0){
				changeType = PRIVORABloodChangeType.DECREASE;
			}
			b.modifyMaxEnergy(energyChange);
			b.modifyEnergy(changeType,energyChange,false);
		}else if(propertyId == 64){
			if(b.data.forbitNormalEnergyAddPer<=0f||b.data.forbitNormalEnergyAddPer>=1.5f)
			{
				// Percentage of current energy. Example: normalEnergyAddPer 20 and energy 500 give
				// 100 with ADD, while a negative percentage gives a negative amount with DECREASE.
				float energyChange = (b.data.normalEnergyAddPer / 100f) * b.data.energy;
				PRIVORABloodChangeType changeType = PRIVORABloodChangeType.ADD;
				if(energyChange < 0){
					changeType = PRIVORABloodChangeType.DECREASE;
				}
				b.modifyEnergy(changeType,energyChange,false);
			}
		}else if(propertyId == 311){
			// Example: hpSheildPer 10 and energy 800 add 80 to hpValue and set hpExtValue to 80.
			// isAddSheild311 makes this happen once per baller, and a zero or negative result
			// leaves the flag unset so a later call can still grant it.
			float shieldValue = (b.data.hpSheildPer / 100f) * b.data.energy;
			if(shieldValue > 0 && b.isAddSheild311 == false){
				b.isAddSheild311 = true;
				b.hpValue += shieldValue;
				b.hpExtValue = shieldValue;
			}
		}
	}

	[IFix.Core.IDTag(2)]
	//给本队所有球员加上被动技能buff
	public void addFetterBuff(PRIVORABaller currentBaller,int skillId){
        // Builds the skill from its id, then applies every buff whose target is 2198 to each entry
        // of currentBaller.team.ballers through the single-baller overload, so each teammate also
        // gets the property-based energy or shield step.
        PRIVORACardSkill skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(skillId);
		DFCBUFFWrapper[] buffs = skill.buffs;
		if (buffs != null) {
			for (int t = 0; t < buffs.Length; t++) {
				DFCBUFFWrapper buffWrapper = buffs [t];

				if (buffWrapper != null && buffWrapper.target == 2198) {
					for (int i=0;i<currentBaller.team.ballers.Length;i++) {
						PRIVORABaller teammate = currentBaller.team.ballers [i];
						addFetterBuff (teammate, buffWrapper);
					}
				}
			}
		}
	}

	[IFix.Core.IDTag(1)]
	//给下一个传球人加上被动技能buff
	public void addFetterBuff(PRIVORABaller currentBaller,PRIVORABaller nextBaller,int skillId){
        // A null nextBaller does nothing; the skill isn't even created. Only buffs with target
        // 2197 go to nextBaller.
        if (nextBaller != null) {
			PRIVORACardSkill skill = PRIVORAEntityFactory.create<PRIVORACardSkill>(skillId);
			DFCBUFFWrapper[] buffs = skill.buffs;
			if (buffs != null) {
				for (int t = 0; t < buffs.Length; t++) {
					DFCBUFFWrapper buffWrapper = buffs [t];

					if (buffWrapper != null && buffWrapper.target == 2197) {

						addFetterBuff (nextBaller, buffWrapper);
					}
				}
			}
		}
	}

	//传球对方接应球时候禁止其他人接应
	public void tryPassSkillUnionReceiveAI(PRIVORABaller currentBaller){
        //当前球员接应对方球队的球员可以触发助攻技能
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++) {
			// Every opponent within 5 units of currentBaller is asked to start
			// PassSkillUnionReceiveAI, except goalkeepers and the opposing team's
			// myTeamBestDefender.
			PRIVORABaller opponent = currentBaller.theOtherTeam.ballers [i];
			if (opponent.positionType != PRIVORACardPostionMini.GK) {//过滤门将
				if (currentBaller.theOtherTeam.myTeamBestDefender == null || currentBaller.theOtherTeam.myTeamBestDefender != opponent) {//过滤最佳防守球员
					if (currentBaller.disBetweenTwoPoints (opponent.transform.position, currentBaller.transform.position) <= 5f) {
						opponent.tryInvokingReceiveAI<PRIVORAPassSkillUnionReceiveAI> (null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Round-robin counter, not a random source: each call steps index4 by one and wraps at 4. If
	/// index4 holds 0, calls return 1, 2, 3, 0, 1 and so on.
	/// </summary>
	public int random4Index()
	{
        index4++;
		if(index4>=4)
		{
			index4=0;
		}
		return index4;
	}

	/// <summary>
	/// Same cycle over 0 to 4; from 4 the next call wraps to 0.
	/// </summary>
	public int random5Index()
	{
        index5++;
		if(index5>=5)
		{
			index5=0;
		}
		return index5;
	}

	/// <summary>
	/// Same cycle over 0 to 5, stored in index6.
	/// </summary>
	public int random6Index()
	{
        index6++;
		if(index6>=6)
		{
			index6=0;
		}
		return index6;
	}

	/// <summary>
	/// Same cycle over 0 to 6, stored in index7.
	/// </summary>
	public int random7Index()
	{
        index7++;
		if(index7>=7)
		{
			index7=0;
		}
		return index7;
	}

	//射门对方展示接应球时候禁止其他人接应
	public void tryShootOtherShowUnionReceiveAI(PRIVORABaller currentBaller){
        //当前球员接应对方球队的球员可以触发射门空位技能
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++) {
			// Unlike the pass variant, the best defender is not excluded here; only goalkeepers
			// are filtered before the 5-unit distance test.
			PRIVORABaller opponent = currentBaller.theOtherTeam.ballers [i];
			if (opponent.positionType != PRIVORACardPostionMini.GK && currentBaller.disBetweenTwoPoints (opponent.transform.position, currentBaller.transform.position) <= 5f) {
				opponent.tryInvokingReceiveAI<PRIVORAShootOtherShowUnionReceiveAI> (null);
			}
		}
	}



	//传球对方拦截球时禁止其他人接应.如果该球员接应附近的球员有抢球技能，则播放拦截失败；如果没有，判定此次拦截直接成功。
	public bool tryPassSkillGrabUnionReceiveAI(PRIVORABaller currentBaller,bool isForceSuccess = false){
        PRIVORABaller targetBaller;
		bool res = false;
		// The result defaults to success when the other team has no best defender or that defender
		// is more than 2 units away, and then no grab AI runs.
		if (currentBaller.theOtherTeam.myTeamBestDefender != null) {
			targetBaller = currentBaller.theOtherTeam.myTeamBestDefender;
			if (currentBaller.disBetweenTwoPoints (currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position) <= 2f) {
				float skillRate = DribblingSuccessRate (currentBaller);
				// Random.Range over ints gives 1 to 100, so the roll is 0.01 to 1.00. Example: a
				// rate of 0.6 succeeds on rolls 1 to 59, which is 59%; a rate of 1 still fails on
				// a roll of 100, and only a rate above 1 always wins.
				res = UnityEngine.Random.Range(1,101) / 100f < skillRate;
				// isForceSuccess only matters inside this 2-unit branch; outside it the result is
				// already true.
				if (isForceSuccess) {//触发技能强制成功
					res = true;
				}

				// The defender plays the grab-failure reaction when the dribble wins and the
				// grab-success reaction when it loses.
				if (res) {//盘带成功
					targetBaller.tryInvokingReceiveAI<PRIVORAPassSkillGrabFailureUnionReceiveAI> (null);
				} else {
					targetBaller.tryInvokingReceiveAI<PRIVORAPassSkillGrabSuccessUnionReceiveAI> (null);
				}
			}else{
				res = true;
			}
		}else{
			res = true;
		}

		// Only a successful pass goes on to wake the nearby opponents' pass receive AIs.
		if (res) {
			this.tryPassSkillUnionReceiveAI (currentBaller);
		}
		return res;
	}

	//盘带成功率计算。
	private float DribblingSuccessRate(PRIVORABaller currentBaller){
        // Returns 1 when the baller has no lastDefenseBaller. Example: dribbling 80, tackle 40 and
        // skillPassPer 20 give 80 / 40 / 2 × 1.2 = 1.2, which always wins the roll in the caller.
        PRIVORABaller defender = currentBaller.lastDefenseBaller;
		if (defender == null) {
			return 1;
		}
		//拦截成功的数值=进攻球员的技术（运球）/防守球员的技术（防抢断）/2*（1+技巧技能中防止被抢断的几率）
		float passPer = currentBaller.data.skillPassPer / 100f;
		return currentBaller.dataRevise.dribbling / defender.dataRevise.tackle / 2f * (1 + passPer);
	}




	//按照时间流速缓慢降低
	//在delay后时间流速恢复正常

	public void ScaleTimeTemporarily(float timeScale,float delay){
        // While forceSpeedup is set, slow-motion requests are ignored and forwarded to DFCGM only
        // otherwise.
        if (!this.forceSpeedup) {
			DFCGM.current.ScaleTimeTemporarily (timeScale, delay);
		}
	}

	//立刻恢复
	public void StopScaleTime(){
        // The stop is also skipped under forceSpeedup, so any scaling already under way is left to
        // DFCGM.
        if (!this.forceSpeedup) {
			DFCGM.current.StopScaleTime ();
		}
	}


	public void openShootCamera(float timeScale = 0.15f,float delay = 3){
        // Skipped when speeding up, when DFCGM disables slow cameras, or when the last shoot or
        // header camera opened within ShootCameraTimeLimit seconds.
        if (forceSpeedup) {
			return;
		}

		if (!DFCGM.current.showSlowCamera) {
			return;
		}

		// Cleared before the cooldown check, so the flag resets even when the camera is throttled.
		if (isNormalShoot) {
			isNormalShoot = false;
		}


		if (Time.time - lastShootCameraTime <= ShootCameraTimeLimit) {
			return;
		}

		// The skip button is created once and kept until closeShootCamera or forceCloseShootCamera
		// destroys it.
		if (boardSkipButtonShootCamera == null) {
			boardSkipButtonShootCamera = CMM.current.ui.show<PRIVORASkipButtonShootCamera>("Prefabs/UI/CoreGame/");
		}

		lastShootCameraTime = Time.time;
		PRIVORAShootCameraController controller;
		// The previous camera must be saved before switchCameras.current is replaced, because
		// every close path restores it.
		lastCurrentCamera = current.switchCameras.current;
		shootPoint = football.transform.position;
		willShowShootCamera = true;
		current.ScaleTimeTemporarily (timeScale, delay);
		current.switchCameras.gameObject.SetActive(false);



		if(PRIVORAMath.Randaom1_101() <= 50){
			slowType = 1;
		}else{
			slowType = 2;
		}
		slowType = 1;

		// Reuses the cached camera object when present, otherwise instantiates it under the UI
		// root's parent; correctCamera runs before it becomes the current camera.
		if(slowType == 1){
			if (shootCamera_) {
				shootCamera_.gameObject.SetActive (true);
			} else {
				shootCamera_ = CMM.current.ui.show<PRIVORAShootCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
			}

			controller = shootCamera_.gameObject.GetComponent<PRIVORAShootCameraController> ();
			controller.correctCamera ();
			current.switchCameras.current = controller.GetComponent<Camera> ();
		}else{
			if (goalCenterCamera_) {
				goalCenterCamera_.gameObject.SetActive (true);
			} else {
				goalCenterCamera_ = CMM.current.ui.show<PRIVORAShootGoalCenterCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
			}

			PRIVORAShootGoalCenterCameraController goalCenterController = goalCenterCamera_.gameObject.GetComponent<PRIVORAShootGoalCenterCameraController> ();
			goalCenterController.correctCamera ();
			current.switchCameras.current = goalCenterController.GetComponent<Camera> ();
		}
		StartCoroutine (closeShootCamera0 (delay));
	}

	private IEnumerator closeShootCamera0(float delay){
        // The automatic close restores the saved camera and clears both flags without touching the
        // skip button.
        yield return new WaitForSeconds (delay);
		current.switchCameras.current = lastCurrentCamera;
		needShowShootCamera = false;


		willShowShootCamera = false;

		current.StopScaleTime ();

		// Calling Switch with the switcher's own currentIndex reapplies its selection after the
		// override.
		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);

		if (slowType == 1) {
			if (shootCamera_) {
				shootCamera_.gameObject.SetActive (false);
			}
		} else {
			if (goalCenterCamera_) {
				goalCenterCamera_.gameObject.SetActive (false);
			}
		}

		// The switcher is reshown only when isCanOpen allows it, but correctCurrentCamera runs in
		// both cases.
		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}



	public void closeShootCamera(){
        // The skip button is destroyed even when no shoot camera is showing; the camera restore
        // below runs only while needShowShootCamera is true.
        if (boardSkipButtonShootCamera != null) {
			UnityEngine.Object.DestroyImmediate (boardSkipButtonShootCamera.gameObject);
			boardSkipButtonShootCamera = null;
		}

		if (!needShowShootCamera)
			return;
		current.switchCameras.current = lastCurrentCamera;
		needShowShootCamera = false;


		willShowShootCamera = false;

		current.StopScaleTime ();

		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);
		if (slowType == 1) {
			if (shootCamera_) {
				shootCamera_.gameObject.SetActive (false);
			}
		} else {
			if (goalCenterCamera_) {
				goalCenterCamera_.gameObject.SetActive (false);
			}
		}
		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}

	public void forceCloseShootCamera(){
        // Same restore as closeShootCamera but with no needShowShootCamera check, and
        // willShowShootCamera is left unchanged.
        if (boardSkipButtonShootCamera != null) {
			UnityEngine.Object.DestroyImmediate (boardSkipButtonShootCamera.gameObject);
			boardSkipButtonShootCamera = null;
		}
		current.switchCameras.current = lastCurrentCamera;
		needShowShootCamera = false;

		current.StopScaleTime ();

		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);
		if (slowType == 1) {
			if (shootCamera_) {
				shootCamera_.gameObject.SetActive (false);
			}
		} else {
			if (goalCenterCamera_) {
				goalCenterCamera_.gameObject.SetActive (false);
			}
		}
		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}




	public void openHeadShootCamera(bool isLookup = false){
		// Slow motion here always uses 0.15 and 3 seconds; only isLookup changes how the header
		// camera is aimed.
		float timeScale = 0.15f;
		float delay = 3f;
		slowType = 1;
		UnityEngine.Random.Range (1, 101);
		slowType = 2;
		if(isLookup){
			slowType = 2;
		}
		// The guards come after slowType is set, so slowType changes even when the method returns
		// early.
		if (forceSpeedup) {
			return;
		}

		if (!DFCGM.current.showSlowCamera) {
			return;
		}

		if (boardSkipButtonHeadShootCamera == null) {
			boardSkipButtonHeadShootCamera = CMM.current.ui.show<PRIVORASkipButtonHeadShootCamera>("Prefabs/UI/CoreGame/");
		}

		// There is no cooldown check here, but the time is still recorded, so an openShootCamera
		// soon after is throttled.
		lastShootCameraTime = Time.time;
		PRIVORAShootCameraController controller;
		lastCurrentCamera = current.switchCameras.current;
		current.ScaleTimeTemporarily (timeScale, delay);
		switchCameras.gameObject.SetActive(false);

		if(slowType == 1){
			if (shootCamera_) {
				shootCamera_.gameObject.SetActive (true);
			} else {
				shootCamera_ = CMM.current.ui.show<PRIVORAShootCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
			}

			controller = shootCamera_.gameObject.GetComponent<PRIVORAShootCameraController> ();
			controller.correctCamera ();
			switchCameras.current = controller.GetComponent<Camera> ();
		}
		else{
			// isLookup chooses correctCameraForOnlyLookup over the normal correctCamera.
			if (headShootCamera_) {
				headShootCamera_.gameObject.SetActive (true);
			} else {
				headShootCamera_ = CMM.current.ui.show<PRIVORAHeadShootCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
			}

			if (isLookup) {
				headShootCamera_.correctCameraForOnlyLookup ();
			} else {
				headShootCamera_.correctCamera ();
			}

			switchCameras.current = headShootCamera_.GetComponent<Camera> ();
		}

		StartCoroutine (delayHeadShootCamera(delay));
		// Set only after the close coroutine is scheduled; closeHeadShootCamera clears it again.
		needShowShootCamera = true;
	}

	private IEnumerator delayHeadShootCamera(float delay){
        // Runs the full header close after the delay.
        yield return new WaitForSeconds (delay);
		this.closeHeadShootCamera ();
	}

	public void closeHeadShootCamera(){
        // Unlike the other close paths, this has no flag check, hides both shot cameras whatever
        // slowType holds, and reshows the switcher without asking isCanOpen.
        if (boardSkipButtonHeadShootCamera != null) {
			UnityEngine.Object.DestroyImmediate (boardSkipButtonHeadShootCamera.gameObject);
			boardSkipButtonHeadShootCamera = null;
		}



		needShowShootCamera = false;

		current.StopScaleTime ();



		switchCameras.current = lastCurrentCamera;

		int index = switchCameras.currentIndex;
		switchCameras.Switch(index);
		if (headShootCamera_) {
			headShootCamera_.gameObject.SetActive (false);
		}

		if (shootCamera_) {
			shootCamera_.gameObject.SetActive (false);
		}
		if (headShootCamera_) {
			headShootCamera_.gameObject.SetActive (false);
		}
		switchCameras.gameObject.SetActive(true);
		switchCameras.correctCurrentCamera();
	}


	public void openCornerCamera(){
        // No speed-up, slow-camera or cooldown guard and no time scaling here, and
        // lastCurrentCamera is not saved, so the close restores whatever an earlier open stored.
        current.switchCameras.gameObject.SetActive(false);
		if (cornerKickCamera_) {
			cornerKickCamera_.gameObject.SetActive (true);
		} else {
			cornerKickCamera_ = CMM.current.ui.show<PRIVORACornerKickCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
		}
		cornerKickCamera_.correctCamera ();
		current.switchCameras.current = cornerKickCamera_.GetComponent<Camera> ();

		StartCoroutine (delayCornerCamera());
	}

	private IEnumerator delayCornerCamera(){
        // Fixed 8-second hold before the corner camera closes.
        yield return new WaitForSeconds (8);
		this.closeCornerCamera ();
	}

	public void closeCornerCamera(){
        // Hides the corner camera and restores the switcher the same way the shot closes do.
        current.switchCameras.current = lastCurrentCamera;
		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);
		if (cornerKickCamera_) {
			cornerKickCamera_.gameObject.SetActive (false);
		}
		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}




	public void openBreakthrowCamera(float timeScale, float delay, Vector3 v1, Vector3 v2){
        // Besides the shared guards, this runs only when the last holder is on teamA, and it uses
        // its own cooldown (lastSkillCameraTime and SkillCameraTimeLimit), separate from the shot
        // cameras.
        if (forceSpeedup) {
			return;
		}

		if (!DFCGM.current.showSlowCamera) {
			return;
		}

		if (current.lastHoldingBaller.team != current.teamA)
			return;

		if (Time.time - lastSkillCameraTime <= SkillCameraTimeLimit) {
			return;
		}

		if (boardSkipButtonBreakthrowCamera == null) {
			boardSkipButtonBreakthrowCamera = CMM.current.ui.show<PRIVORASkipButtonBreakthrowCamera>("Prefabs/UI/CoreGame/");
		}
		willShowBreakthrowCamera = true;
		lastSkillCameraTime = Time.time;

		lastCurrentCamera = current.switchCameras.current;

		current.ScaleTimeTemporarily (timeScale, delay);

		current.switchCameras.gameObject.SetActive(false);

		if (breakthrowCamera_) {
			breakthrowCamera_.gameObject.SetActive (true);
		} else {
			breakthrowCamera_ = CMM.current.ui.show<PRIVORABreakthrowSkillCamera> ("Prefabs/UI/CoreGame/", CMM.current.ui.transform.parent);
		}

		PRIVORABreakthrowCameraController breakthrowController = breakthrowCamera_.gameObject.GetComponent<PRIVORABreakthrowCameraController> ();
		breakthrowController.correctCamera ();
		// v1 sets the controller's initial local vector and v2 its local vector; both are applied
		// after correctCamera.
		breakthrowController.setInitLocalVector (v1);
		breakthrowController.setLocalVector (v2);
		current.switchCameras.current = breakthrowController.GetComponent<Camera> ();



		// This flag lets closeBreakthrowCamera restore the view; it is cleared by the first close
		// that runs.
		needShowBreakthrowCamera = true;

		StartCoroutine (closeBreakthrowCamera0(delay));
	}

	private IEnumerator closeBreakthrowCamera0(float delay){
        // Automatic close after the delay: it restores the camera and clears both flags but leaves
        // the skip button alive.
        yield return new WaitForSeconds (delay);
		current.switchCameras.current = lastCurrentCamera;
		needShowBreakthrowCamera = false;


		willShowBreakthrowCamera = false;

		current.StopScaleTime ();

		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);

		if (breakthrowCamera_) {
			breakthrowCamera_.gameObject.SetActive (false);
		}

		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}


	public void closeBreakthrowCamera(){
        // Destroys the breakthrow skip button, then restores the camera only while
        // needShowBreakthrowCamera is still true.
        if (boardSkipButtonBreakthrowCamera != null) {
			UnityEngine.Object.DestroyImmediate (boardSkipButtonBreakthrowCamera.gameObject);
			boardSkipButtonBreakthrowCamera = null;
		}

		if (!needShowBreakthrowCamera)
			return;
		
		current.switchCameras.current = lastCurrentCamera;
		needShowBreakthrowCamera = false;


		willShowBreakthrowCamera = false;

		current.StopScaleTime ();

		int index = current.switchCameras.currentIndex;
		current.switchCameras.Switch(index);
		if (breakthrowCamera_) {
			breakthrowCamera_.gameObject.SetActive (false);
		}
		if(current.switchCameras.isCanOpen()){
			current.switchCameras.gameObject.SetActive(true);
		}
		current.switchCameras.correctCurrentCamera();
	}

	//点击牌形技能按钮后镜头移动的时候隐藏镜头切换button
	public void hideCameraButton(){
        // Does nothing unless the breakthrow skip button currently exists.
        if (boardSkipButtonBreakthrowCamera != null) {
			boardSkipButtonBreakthrowCamera.hideButton ();
		}
	}
	public void resumeCameraButton(){
        // Shows the button hidden by hideCameraButton, again only while the breakthrow skip button
        // exists.
        if (boardSkipButtonBreakthrowCamera != null) {
			boardSkipButtonBreakthrowCamera.resumeButton ();
		}
	}







	//射门中稳优时的距离计算。
	public float getDistanseByExpression(PRIVORABaller baller,float rate){
        // With S = 12 + 0.002 × shootDistanse + both additions and Y = 22 + 0.003 × shootDistanse
        // + both additions, the result is S + (Y − S) × t, where t = rate +
        // skillAdditionalAccuracyPer/100.
        float standardDis = 12;//球员提高的射门距离参考此方法-(BaseRate *炮距) + Add
		float standardRate = 0.002f;
		float yourDis = 22;//球员提高的射门距离参考此方法-(BaseRate *炮距) + Add
		float yourRate = 0.003f;
		// The additions cancel in Y − S. Example: shootDistanse 1000, no additions, rate 0.5 and
		// accuracy 0 give S = 14 and Y = 25, so the result is 14 + 11 × 0.5 = 19.5; a t above 1
		// goes past Y.
		return (yourDis + (baller.dataRevise.shootDistanse * yourRate) + baller.data.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition - (standardDis + (baller.dataRevise.shootDistanse * standardRate) + baller.data.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition)) * (rate + baller.data.skillAdditionalAccuracyPer/100f) + (standardDis + (baller.dataRevise.shootDistanse * standardRate) + baller.data.shootingingDistanseAddition + baller.data.coachShootingingDistanseAddition);
	}
}
