/*
 * Decides how an open-play shot or a penalty ends, then kicks the ball to match that outcome.
 * getShootResult collects blockers in the shooting lane with getBackBlocks, scores the angle with
 * getAng and the distance against limitRange to decide whether the shot goes wide, and otherwise
 * passes through checkLanJie (a deflection roll) to checkGKLost, which compares a trimmed random
 * draw against the keeper's save and push bands. Penalties use getPenaltyKickShootResult with
 * their own on-target and keeper formulas. Steps share state through fields: backBlockBallers_,
 * backBlockBaller_, shootAngle and the keeper's randomShiZiHouRate, which is reset before each
 * keeper roll.
 */
using System.Linq;
using UnityEngine;

public partial class PRIVORABaller : PRIVORACharacter {

	/// <summary>
	/// Returns the opposing outfield players, other than defenderBaller, who stand in a lane from
	/// the shooter to the goal centre. The lane is tested in the local frame of the scene's
	/// reference object, and the result is built in the reused getBackBlocksAllBallers list.
	/// </summary>
	private PRIVORABaller[] getBackBlocks(PRIVORABaller currentBaller, PRIVORABaller defenderBaller) {
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 goalCenterPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
		// Raising the aim point to the ball's radius keeps it at ball-centre height when the
		// reference object is turned toward it.
		goalCenterPos.y = football.realRadius;
		int blockerCount = 0;
		this.getBackBlocksAllBallers.Clear();
		foreach (var ball in currentBaller.theOtherTeam.ballers) {
			this.getBackBlocksAllBallers.Add(ball);
		}
		// The opponents are copied to an array so the same list can be cleared and refilled with
		// blockers.
		PRIVORABaller[] allBlockBallers_ = this.getBackBlocksAllBallers.ToArray();
		this.getBackBlocksAllBallers.Clear();
		// The scene's PRIVORAReferenceObject is moved and rotated here, so its transform after this
		// call reflects the last shot.
		GameObject reference = GameObject.FindObjectOfType<PRIVORAReferenceObject>().gameObject;
		reference.transform.position = currentBaller.transform.position;
		RotateToAtOnce(reference.transform, goalCenterPos);
		bool _appearInBlookWhenShootFlag = false;
		for (int i = 0, j = allBlockBallers_.Length; i < j; i++) {
			PRIVORABaller ballerItem = allBlockBallers_[i];
			// The lane's length is the shooter-to-goal distance, so opponents beyond the goal
			// centre distance are left out.
			float balltoGoalDis = Vector3.Distance(currentBaller.transform.position, goalCenterPos);
			Vector3 ballerPos = reference.transform.InverseTransformPoint(ballerItem.transform.position);
			// The lane is 4 units wide and starts 1 unit behind the shooter; with the goal 20
			// away, an opponent at local (1.5, 0, 12) counts and one at (2.5, 0, 12) does not.
			if (ballerPos.x >= -2f&& ballerPos.x <= 2f && ballerPos.z >= -1f && ballerPos.z <= balltoGoalDis) {
				// The passive skill is tried for every opponent in the lane, including the keeper
				// and defenderBaller, before they are filtered out.
				ballerItem.tryInvokingPassiveSkill("AppearInBlookWhenShootAICondition");
				if (ballerItem.data.footballerPosition1 != PRIVORACardPostion.GK && ballerItem != defenderBaller) {
					blockerCount++;
					_appearInBlookWhenShootFlag = true;
					this.getBackBlocksAllBallers.Add(ballerItem);
				}
			}
		}
		// blockerCount is only raised together with the flag, so this branch never sets isOnlyGKDefense as
		// written.
		if (_appearInBlookWhenShootFlag == false) {
			if (blockerCount != 0) {
				this.isOnlyGKDefense = true;
			}
		}
		return this.getBackBlocksAllBallers.ToArray();
	}
	/// <summary>
	/// Returns true when the keeper is far enough off the shooter-to-goal line and a 1 to 100 roll
	/// succeeds. The angle at the keeper between shooter and goal is turned into 180 minus it, so 0
	/// means the keeper stands directly between them.
	/// </summary>
	private bool isGKLost() {
		Vector3 ballerPos = transform.position;
		Vector3 GKPos = theOtherTeam.GKBaller.transform.position;
		Vector3 goalCenterPos = theOtherTeam.goalmouthCenterPoint;
		goalCenterPos.y = 0;
		float ang = Vector3.Angle(ballerPos - GKPos, goalCenterPos - GKPos);
		ang = 180 - Mathf.Abs(ang);
		bool gkLost = false;
		if (Mathf.Abs(ang) > 60) {
			int rand = UnityEngine.Random.Range(1, 101);
			float catchSaves = getGKCatchSaves(theOtherTeam.GKBaller);
			// Example: an angle of 90 and catchSaves of 10000 give 0.4 + (1.5 - 1) = 0.9, so rolls
			// 1 to 89 count as lost; a higher catchSaves lowers the chance.
			float ratex = 0.4f + ((ang / 60) / (catchSaves / 10000) - 1);
			if (rand / 100f < ratex) {
				gkLost = true;
			}
		}
		return gkLost;
	}
	//返回backBlockBallers_的阻挡概率。
	private float getBackDefenderRate(int backBlocks, PRIVORABaller currentBaller, PRIVORABaller[] backBlockBallers) {
		// The base part 1 - 0.95^n grows with the blocker count: one blocker gives 0.05, three
		// give about 0.143. The shooter's AntiShootInterceptPer is subtracted, one random
		// blocker's shootInterceptPer is added, and the sum is not clamped.
		float baseUnitPer = 0.95f;
		float randPercent = 0;
		// Random.Range is called with an int bound, so the index runs from 0 to backBlocks - 1.
		randPercent = UnityEngine.Random.Range(0, backBlocks);
		PRIVORABaller randBaller = currentBaller;
		float selfPer = currentBaller.data.AntiShootInterceptPer;
		float blockPer;
		if (backBlocks > 0) {
			randBaller = backBlockBallers[(int)randPercent];
			// The chosen blocker is kept so shootBallByResult can send it forward after a
			// deflection.
			this.backBlockBaller_ = randBaller;
			blockPer = randBaller.data.shootInterceptPer;
			return 1 - Mathf.Pow(baseUnitPer, backBlocks) + ((-selfPer) + blockPer);
		}
		else {
			return 1 - Mathf.Pow(baseUnitPer, backBlocks) + (-selfPer);
		}
	}

	//任意球选手，自然就是如果选手的技能影响了这个，用任意球的修正
	private float getFreeKickBackDefenderRate() {
		float baseRate = 0.15f;
		float maxRate = 2f;
		float modifyRate_ = 0.85f;
		var gk_ret = this.theOtherTeam.ballers.Where((a) => {
			return a.positionType != PRIVORACardPostionMini.GK;
		});
		// The tackle sum of non-keepers is divided by a fixed 9, not by how many there are.
		float otheTackle_ = gk_ret.Sum(a => a.dataRevise.tackle) / 9;
		float modifyRate = 0;

		if (this.dataRevise.shoot < otheTackle_) {
			// Example: shoot 50 against an average tackle of 100 gives max(-1.96, -2) + 1 = -0.96,
			// times 0.85 is about -0.817, so the method returns about 0.967; shoot 100 against
			// tackle 50 returns about -0.667.
			modifyRate = ((Mathf.Max(otheTackle_ / (this.dataRevise.shoot + 1) * -1f, maxRate * -1f) + 1f)) * modifyRate_;
		}
		else {
			modifyRate = (Mathf.Min(this.dataRevise.shoot / (otheTackle_ + 1), maxRate) - 1f) * modifyRate_;
		}
		return baseRate - modifyRate;
	}

	//求另个守门员顶住的机率
	private float getGKPushedRate(PRIVORABaller GKBaller) {
		float gKKickOf = this.getGKKickOff(GKBaller);
		// Equal kickOff and shoot give 0.5 times 1.8 = 0.9 before the keeper and shooter
		// modifiers; this becomes the upper edge of the push band.
		float retRate = gKKickOf / this.dataRevise.shoot / 2 * 1.8f;
		float saveBallPerRate = GKBaller.data.saveBallPer / 100;
		float shootPerRate = (this.data.shootPer / 100);
		return retRate / (1+saveBallPerRate) * (1- shootPerRate);
	}

	//求守门员扑救的概率
	private float getGKSavedRate(PRIVORABaller GKBaller) {
		float baseRate;
		// Equal keeper kickOff and shooter shoot give a base of 0.5; with every percentage at zero
		// the whole save rate is 0.5.
		baseRate = getGKKickOff(GKBaller) / this.dataRevise.shoot / 2;
		//防GK的射门
		float shootNormalBallPerRate = GKBaller.data.saveNormalBallPer / 100;
		//GK的扑救系数
		float saveBallPerRate = GKBaller.data.saveBallPer / 100;
		//教练扑救系数
		float coachSaveBallPerRate = GKBaller.data.coachSaveBallPer / 100;
		//射门者的对GK射门成功系数
		float shootPerRate = (this.data.shootPer / 100);
		//求GK的扑救值，加入了一些基础数值常数
		float ret = baseRate * (1 + shootNormalBallPerRate) * (1 + saveBallPerRate) * (1 - shootPerRate) + baseRate * coachSaveBallPerRate;
		return ret;

	}
	/// <summary>
	/// Clamps the save rate into [0, pushRate], so the later checks rand &lt;= savedRate, then rand
	/// &lt;= pushRate, split 0 to 1 into saved, pushed and goal bands.
	/// </summary>
	private float getGKSavedRateWithPushRate(float savedRate, float pushRate, PRIVORABaller GKBaller) {
		float tmpSavedRate = savedRate;
		if (tmpSavedRate < 0) {
			tmpSavedRate = 0;
		} else if (tmpSavedRate > pushRate) {
			tmpSavedRate = pushRate;
		}
		return tmpSavedRate;
	}


	public float getGKKickOff(PRIVORABaller GKBaller) {
		float kickOff = GKBaller.dataRevise.kickOff;
		if (GKBaller.isShiZiHouNew()) {
			// getGKKickOff and getGKCatchSaves compare the same stored randomShiZiHouRate against
			// the same doubleRandomRate, so within one shot either both bonuses apply or neither.
			if (GKBaller.randomShiZiHouRate < GKBaller.data.doubleRandomRate) {
				kickOff += GKBaller.data.kickOffRate;
			}
		}
		return kickOff;
	}
	public float getGKCatchSaves(PRIVORABaller GKBaller) {
		float catchSaves = GKBaller.dataRevise.catchSaves;

		if (GKBaller.isShiZiHouNew()) {
			if (GKBaller.randomShiZiHouRate < GKBaller.data.doubleRandomRate) {
				catchSaves += GKBaller.data.catchSavesRate;
			}
		}
		return catchSaves;
	}


	//射门出测线的公式
	private float shootOutRange(float distanse1, float distanse2, float playerShootDis, float ang) {
		// value is how far the shooter stands between distanse1 and distanse2: with 20 and 30 and
		// a distance of 25 it is 0.5; then 0.5 × (100 / 100) × 1.3 = 0.65 is the chance of staying
		// on target.
		float value = (playerShootDis - distanse1) / (distanse2 - distanse1);
		value -= (this.data.skillAdditionalAccuracyPer / 100);
		// Shooting from closer than distanse1 gives a negative fraction, floored to 0, so the
		// result is 1.3 × ang / 100 and can exceed 1.
		if (value < 0) {
			value = 0;
		}
		value = (1 - value) * (ang / 100);
		value *= 1.3f;
		return value;
	}
	private float freeKickShootOutRange(float distanse1, float distanse2, float playerShootDis) {
		// The same distance fraction as shootOutRange, without the angle scaling or the 1.3
		// factor.
		float value = (playerShootDis - distanse1) / (distanse2 - distanse1);
		value -= (this.data.skillAdditionalAccuracyPer / 100);
		if (value < 0) {
			value = 0;
		}
		return value;
	}

	public PRIVORASaveType getPenaltyKickShootResult() {

		PRIVORASaveType saveType = PRIVORASaveType.None;
		theOtherTeam.GKBaller.resetRandomShiZiHouRate();
		// On-target roll first; a miss becomes UnSave without any keeper roll.
		if (UnityEngine.Random.Range(0f, 1f) < penaltyKickShootOnRange()) {
			float rand = this.getshootRandom() / 100f;
			float savedRate = this.getPenaltyKickGKSavedRate(theOtherTeam.GKBaller);
			float pushRate = this.getPenaltyKickGKPushedRate(theOtherTeam.GKBaller);
			savedRate = this.getGKSavedRateWithPushRate(savedRate, pushRate, theOtherTeam.GKBaller);
			addSubmitMatchData(PRIVORACheckType.Penalty, false, rand, savedRate, pushRate);

			// The bands are nested because savedRate was clamped to at most pushRate.
			if (rand <= savedRate) {
				saveType = PRIVORASaveType.HasSaved;
			}
			else if (rand <= pushRate) {
				saveType = PRIVORASaveType.HasPushed;
			}
			else {
				saveType = PRIVORASaveType.GoalIn;
			}

			// Only goals scored by teamA are passed to saveMatchSaveRate.
			if (saveType == PRIVORASaveType.GoalIn && team == PRIVORACoreGameManager.current.teamA) {
				PRIVORACoreGameManager.current.saveMatchSaveRate(PRIVORACheckShootType.Penalty, this, theOtherTeam.GKBaller,
					rand, false, savedRate, pushRate, saveType);
			}

		}
		else {
			saveType = PRIVORASaveType.UnSave;
		}
		return saveType;
	}

	public void penaltyKickShootBall(PRIVORASaveType saveType) {
		this.checkSkillTaiShanYaDing();

		// isUseOtherSHootAudio works once: when set, it suppresses the default shot sound and is
		// cleared.
		if (!this.isUseOtherSHootAudio) {
			CMM.current.playSoundEffect("Audio/shoot");
		}
		else {
			this.isUseOtherSHootAudio = false;
		}

		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 targetPos = Vector3.zero;
		targetPos = getShootingPoint(saveType);

		kineticShootBall(targetPos);
		// The velocity is read after kineticShootBall, so whatever velocity that call sets is what
		// GKAction receives.
		GKAction(saveType, football.GetComponent<Rigidbody>().velocity, football.transform.position,
			targetPos, false);

	}
	private float penaltyKickShootOnRange() {
		float kRate = 0.05f;
		float maxRate = 0.2f;
		float kickOff = getGKKickOff(this.theOtherTeam.GKBaller);
		// Example: equal kickOff and shoot give min(0.05, 0.2), so 0.95 on target; the 0.2 cap
		// keeps the chance at 0.8 or more.
		return 1f - Mathf.Min(kickOff / this.dataRevise.shoot * kRate, maxRate);
	}

	private float getPenaltyKickGKSavedRate(PRIVORABaller GKBaller) {
		// Equal ratings give a base of 0.1, and a kickOff/shoot ratio under 0.9 goes negative,
		// which the clamp turns into 0.
		float baseRate = getGKKickOff(GKBaller)/ this.dataRevise.shoot - 0.9f;
		//GK的扑救系数
		float saveBallPerRate = GKBaller.data.saveBallPer / 100;
		//教练扑救系数
		float coachSaveBallPerRate = GKBaller.data.coachSaveBallPer / 100;
		//射门者的对GK射门成功系数
		float shootPerRate = (this.data.penaltyPer / 100);
		float ret = baseRate * (1 + saveBallPerRate) / (1 + shootPerRate) + baseRate * coachSaveBallPerRate;
		return ret;
	}

	private float getPenaltyKickGKPushedRate(PRIVORABaller GKBaller) {
		//GK的扑救系数
		float baseRate = getGKKickOff(GKBaller) / this.dataRevise.shoot - 0.7f;
		float saveBallPerRate = GKBaller.data.saveBallPer / 100;
		// Equal ratings give 0.3, so with zero modifiers an on-target penalty is saved 10%, pushed
		// 20% and scored 70% of the time.
		return baseRate / (1 + saveBallPerRate);
	}


	public PRIVORASaveType getShootResult() {
		PRIVORACoreGameManager.current.needShowShootCamera = false;
		PRIVORACoreGameManager.current.willShowShootCamera = false;
		PRIVORASaveType saveType = PRIVORASaveType.None;

		// backBlockBallers_ must be filled here because checkLanJie reads the field, not a
		// parameter.
		backBlockBallers_ = getBackBlocks(this, lastDefenseBaller);
		float[] limts = limitRange(this);
		float limit1 = limts[0];
		float limit2 = limts[1];
		PRIVORACoreGameManager.current.getDistanseByExpression2(this, 0.2f);
		float playerShootDis = Vector3.Distance(transform.position, theOtherTeam.goalmouthCenterPoint);

		//球员和目标距离，大于限制的距离者
		shootAngle = getAng();
		// Within limit2 at full angle no miss roll is made; up to limit1 the miss roll applies;
		// beyond limit1 the shot always goes wide.
		if (playerShootDis <= limit2) {
			if (shootAngle >= 100) {
				saveType = checkLanJie();
			}
			else if (UnityEngine.Random.Range(1, 101) / 100f >
				shootOutRange(limit2, limit1, playerShootDis, shootAngle)) {
				saveType = PRIVORASaveType.UnSave;
			}
			else {
				saveType = checkLanJie();
			}
		}
		else if (playerShootDis >= limit2 && playerShootDis <= limit1) {
			if (UnityEngine.Random.Range(1, 101) / 100f >
				shootOutRange(limit2, limit1, playerShootDis, shootAngle)) {
				saveType = PRIVORASaveType.UnSave;
			}
			else {
				saveType = checkLanJie();
			}
		}
		else {
			saveType = PRIVORASaveType.UnSave;
		}

		// In a Novice match teamA's first shot is pushed, or saved once guide 600 has passed, and
		// every later shot is a goal, overriding the rolls above.
		if (team == PRIVORACoreGameManager.current.teamA&& DFCGM.current.PRIVORAPlayerClub!=null&& DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice) {
			if (team.firstYoungCup) {
				team.firstYoungCup = false;
				saveType = PRIVORASaveType.HasPushed;
				if (DFCGM.current.PRIVORAPlayerClub.passGuide(600)) {
					saveType = PRIVORASaveType.HasSaved;
				}
			}
			else {
				saveType = PRIVORASaveType.GoalIn;

			}

		}

		// In a FetterGuide match teamA always scores, and guide 10418 is closed when 10417 has
		// passed and 10418 has not.
		if (team == PRIVORACoreGameManager.current.teamA && DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide) {

			//射门后16浏览记录（跳过其中一种进球方式），羁绊指引结束解锁解锁球队，解锁后17提示球队解锁弹窗（10417）
			saveType = PRIVORASaveType.GoalIn;
			if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10417) &&
				!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10418)
				) {
				DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10418);
			}
		}


		return saveType;
	}
	private PRIVORASaveType checkLanJie() {
		PRIVORASaveType saveType = PRIVORASaveType.UnSave;
		PRIVORABaller[] backBlockBallers_ = this.backBlockBallers_;
		int backBlocks = backBlockBallers_.Length;
		float randomer = getBackDefenderRate(backBlocks, this, backBlockBallers_);
		// The deflection roll is made only when blockers exist; otherwise the keeper decides.
		if (backBlocks > 0 && Random.Range(0f, 1f) < randomer) {
			saveType = PRIVORASaveType.ShooOnDefenderBody;
		}
		else {
			saveType = checkGKLost();
		}
		return saveType;
	}

	private PRIVORASaveType checkGKLost() {

		PRIVORASaveType saveType = PRIVORASaveType.UnSave;
		// Resetting first makes the bonus in getGKCatchSaves and getGKKickOff use a fresh value
		// for this shot.
		theOtherTeam.GKBaller.resetRandomShiZiHouRate();
		bool isGKlosing = isGKLost();

		float rand = this.getshootRandom() / 100f;
		float savedRate = this.getGKSavedRate(theOtherTeam.GKBaller);
		float pushRate = this.getGKPushedRate(theOtherTeam.GKBaller);
		savedRate = this.getGKSavedRateWithPushRate(savedRate, pushRate, theOtherTeam.GKBaller);

		if (this.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
				this.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
				this.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
				this.formationPosInfo.cardPosition == PRIVORACardPostion.CDM ||
				this.formationPosInfo.cardPosition == PRIVORACardPostion.CM) {
			int s = UnityEngine.Random.Range(1, 101);
			// Rolls 1 to 29 out of 100 remove the save band for these positions, leaving only push
			// or goal.
			if (s < 30) {
				savedRate = 0;
			}
		}

		addSubmitMatchData(PRIVORACheckType.Normal, isGKlosing, rand, savedRate, pushRate);
		// A keeper found out of position gives a goal whatever the rates.
		if (isGKlosing) {
			saveType = PRIVORASaveType.GoalIn;
		}
		else if (rand <= savedRate) {
			saveType = PRIVORASaveType.HasSaved;
		}
		else if (rand <= pushRate) {
			saveType = PRIVORASaveType.HasPushed;
		}
		else {
			saveType = PRIVORASaveType.GoalIn;
		}

		if (saveType == PRIVORASaveType.GoalIn && team == PRIVORACoreGameManager.current.teamA) {
			PRIVORACoreGameManager.current.saveMatchSaveRate(PRIVORACheckShootType.Shoot, this, theOtherTeam.GKBaller, rand, isGKlosing, savedRate, pushRate, saveType);
		}

		return saveType;
	}

	/// <summary>
	/// Draws ten values from 1 to 100, drops the highest, second highest, lowest and second lowest
	/// by index, and returns one of the rest at random, which pulls results toward the middle. Ties
	/// can make those indices coincide, so six to eight values remain and the list is never empty.
	/// </summary>
	private int getshootRandom() {
		int rand = 10;
		myTempList.Clear();
		for (int k = 0; k < rand; k++) {
			int randomValue = UnityEngine.Random.Range(1, 101);
			myTempList.Add(randomValue);
		}

		int maxC = 0;
		int maxI = 0;
		for (int i = 0; i < rand; i++) {
			if (myTempList[i] > maxC) {
				maxC = myTempList[i];
				maxI = i;
			}
		}
		int maxC2 = 0;
		int maxI2 = 0;
		for (int i = 0; i < rand; i++) {
			if (i != maxI && myTempList[i] > maxC2) {
				maxC2 = myTempList[i];
				maxI2 = i;
			}
		}
		int minC = 200;
		int minI = 0;
		for (int i = 0; i < rand; i++) {
			if (myTempList[i] < minC) {
				minC = myTempList[i];
				minI = i;
			}
		}
		int minC2 = 200;
		int minI2 = 0;
		for (int i = 0; i < rand; i++) {
			if (i != minI && myTempList[i] < minC2) {
				minC2 = myTempList[i];
				minI2 = i;
			}
		}
		this.myRandomList.Clear();
		for (int i = 0; i < rand; i++) {
			if (i != maxI && i != minI && i != maxI2 && i != minI2) {
				this.myRandomList.Add(myTempList[i]);
			}
		}
		int r = UnityEngine.Random.Range(0, myRandomList.Count);
		return myRandomList[r];
	}




	private void addSubmitMatchData(PRIVORACheckType checkType, bool isGKLosing, float rand, float saveRate, float pushRate) {
	}

	/// <summary>
	/// Measures the angle at the point (0, 0, ±52.5) on the shooter's side between the origin and
	/// the shooter. Up to 45 degrees scores 100, 60 degrees scores 60 and 80 degrees scores 20.
	/// </summary>
	private float getAng() {
		float pow_z = 1;
		if (this.transform.position.z < 0) {
			pow_z = -1;
		}

		Vector3 v1 = Vector3.zero - new Vector3(0, 0, pow_z * 52.5f);
		Vector3 v2 = this.transform.position - new Vector3(0, 0, pow_z * 52.5f);
		float ang = Vector3.Angle(v1.normalized, v2.normalized);
		float value = 100;
		if (ang <= 45f) {
			value = 100;
		}
		else if (ang > 45 && ang <= 70f) {
			value = 120 - ang;
		}
		else {
			value = 100 - ang;
		}
		return value;
	}
	public void shootBallByResult(PRIVORASaveType type, Vector3 targetPos) {
		this.checkSkillTaiShanYaDing();
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		// The slow-camera sound takes priority, and in that case isUseOtherSHootAudio is left set.
		if (PRIVORACoreGameManager.current.willShowShootCamera) {
			CMM.current.playSoundEffect("Audio/slowCameraShoot");
		}
		else if (!this.isUseOtherSHootAudio) {
			CMM.current.playSoundEffect("Audio/shoot");
		}
		else {
			this.isUseOtherSHootAudio = false;
		}

		switch (type) {
			case PRIVORASaveType.None:
				break;
			case PRIVORASaveType.HasPushed:
				break;
			case PRIVORASaveType.HasSaved:
				break;
			case PRIVORASaveType.ShooOnDefenderBody:
				if (this.backBlockBaller_ != null) {
					// A deflected shot sends the chosen blocker forward through the
					// immediate-forward AI.
					this.backBlockBaller_.tryInvokingReceiveAI<PRIVORAImmidiateForwardAI>(null);
				}
				break;
		}
		if (type != PRIVORASaveType.None) {
			kineticShootBall(targetPos);
			// The shooter's position is passed here, while penaltyKickShootBall passes the ball's
			// position.
			GKAction(type, football.GetComponent<Rigidbody>().velocity,
				this.transform.position,
				targetPos, false);
		}

	}
	//设置播放语言遇生打球时
	private void playKickBallAudio() {
		playCardName();

		// Random.Range with int bounds picks clip 1, 2 or 3.
		if (theOtherTeam.isInGoalArea(transform.position)) {//对方大禁区
			CMM.current.playCommentary("_28shot" + Random.Range(1, 4).ToString(), 1);//随机射门语音1普通射门2凶狠射门3射门
		}
		else {
			CMM.current.playCommentary("_29fierce_shot", 1);//凶狠射门
		}
	}

	// 球员球衣号报数commentary语音_18
	public void playCardName() {
		// Rolls 0 to 59 out of 100 play the card name, so about 60% of calls.
		if (Random.Range(0, 100) < 60) {
			string path = "CardName/" + baseData.sound;
			CMM.current.playCommentary(path, 1);
		}
	}
}
