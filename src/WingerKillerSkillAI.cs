/*
 * Runs a winger dribbling skill as a per-frame coroutine. The player first heads for a random
 * point wide on the flank at the attacking end. Once a cut-in condition fires, the player turns
 * toward the centre of the goal line and keeps dribbling at top speed. execute hands the coroutine
 * to an IFix patch when one is registered for its id, and otherwise to executeRoutine.
 * executeRoutine ends through stopThisAi on every exit path: when the skill state ends, play stops
 * being normal, possession is lost, stopAI is set, or the automatic logic chooses to shoot or
 * pass.
 */
using UnityEngine;
using System.Collections;
public class WingerKillerSkillAI : DribblingAI{
	/// <summary>
	/// Set once a cut-in condition fires. From then on moveTo stays at the goal-line centre and the
	/// cut-in checks are skipped.
	/// </summary>
	private bool isCutIn;
	private bool isExe8m;
	/// <summary>
	/// Keeps checkDribblingBall to at most one call per run. executeRoutine resets this flag and
	/// the other two at its start.
	/// </summary>
	private bool isDribblingInGoal;
	/// <summary>
	/// level++ adds one to whatever the base constructor set. priority is assigned twice, and the
	/// later assignment leaves it at HighesetHigher.
	/// </summary>
	public WingerKillerSkillAI():base(){
		this.ratio = 0.539f;
		this.priority = AIPriority.Low;
		level++;
		param = AnimatorParam.Dribbling;
		this.type = AIType.Initiative;
		this.priority = AIPriority.HighesetHigher;
	}
	/// <summary>
	/// When IFix reports a patch for id 20355, the patch's wrapper supplies the enumerator instead
	/// of executeRoutine.
	/// </summary>
	protected override IEnumerator execute(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched (20355))
			return IFix.WrappersManagerImpl.GetPatch (20355).__Gen_Wrap_95 (this, currentBaller);
		return this.executeRoutine (currentBaller);
	}

	private IEnumerator executeRoutine(Baller currentBaller)
	{
		{
			this.isCutIn = false;
			this.isExe8m = false;
			this.isDribblingInGoal = false;
			float goalRadius = GM.current.field.Length * 0.5f;
			// direction is the sign of the opponent goal's z. For example, a goalmouth at z =
			// -52.5 gives -52.5 / 52.5 = -1, so the first moveTo for a field Length of 105 is (0,
			// 0, -53).
			float direction = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs (currentBaller.theOtherTeam.goalmouthCenterPoint.z);
			Vector3 moveTo = new Vector3 (0, 0, (goalRadius + 0.5f) * direction);
			Football ball = CoreGameManager.current.football;
			float attackForward = currentBaller.team.attackForward.z;
			float burstPointX = currentBaller.transform.position.x;
			float burstPointZ = 0f;
			// burstPointZ holds the far end of the x range. The flank target is a random x between
			// 26 and 33 on the positive side, or between -33 and -26 otherwise, with x = 0
			// counting as the negative side.
			if (burstPointX > 0f) {
				float minBurstPointX = 26f;
				burstPointZ = 33f;
				burstPointX = UnityEngine.Random.Range (minBurstPointX, burstPointZ);

			} else if (burstPointX <= 0) {
				float minBurstPointX = -26f;
				burstPointZ = -33f;
				burstPointX = UnityEngine.Random.Range (minBurstPointX, burstPointZ);
			}



			moveTo = new Vector3 (burstPointX, 0f, currentBaller.team.attackForward.z * 52.5f);
			currentBaller.TurnToAtOnce (moveTo);
			CoreGameManager.current.stopKinetic ();
			currentBaller.removeFaLaoZuZhouBuff ();
			// The sound comes from the first skill in the player's data and is played from the
			// Audio/skillAudio/ folder.
			string skillAudioName = currentBaller.data.skills [0].soundEffectId;
			CMM.current.playSoundEffectBackup1 ("Audio/skillAudio/" + skillAudioName + "");
			// playDaiQiu writes the dribbling time limit into the inherited dribblingTimeLimit
			// field.
			CoreGameManager.current.footBallAnimatorController.playDaiQiu (currentBaller, out this.dribblingTimeLimit);
			float elapsed = 0f;
			float checkInterval = 0.1f;
			// The loop runs once per frame while isSkillWingerKiller holds. Dropping out of it
			// still goes through stopThisAi below.
			while (currentBaller.isSkillWingerKiller()) {
				if (!this.isMatchNormal ()) {
					this.stopThisAi (currentBaller);
					yield break;
				}
				// Shoot and pass decisions are made only in AutoPlay, or for teamB in any mode.
				if (CoreGameManager.current.playMode == PlayMode.AutoPlay || (currentBaller.team==CoreGameManager.current.teamB)) {
					bool canShoot = this.canShoot (currentBaller);
					if (canShoot) {
						currentBaller.isDribblingThinkShootOK = true;
						this.stopThisAi (currentBaller);
						yield break;
					}

					float dis = currentBaller.disBetweenTwoPoints (currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					// This branch applies when the player is more than 24 from the goalmouth but z
					// * attackForward.z is positive. With isSkillLianShiFangShou, checkInterval
					// counts 0.1 seconds of such frames down before the routine stops and flags a
					// pass.
					if (dis > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f) {
						if (currentBaller.isSkillLianShiFangShou ()) {
							if (checkInterval < 0) {

								this.stopThisAi (currentBaller);
								currentBaller.isDribblingThinkPassOK = true;
								yield break;
							} else {
								checkInterval -= GM.current.deltaTime;
							}
						}
					}
				}

				if (!this.isCutIn) {
					float zzz = currentBaller.transform.position.z;
					float playerDisOfDoor = currentBaller.disBetweenTwoPoints (currentBaller.transform.position, new Vector3 (0f, 0f, direction * 52.5f));
					zzz = Mathf.Abs (zzz);
					// The check uses |z|, so it measures distance to the nearer end. With
					// goalRadius 52.5, z = 49 gives 3.5, which cuts in at once; z = 46 gives 6.5,
					// which falls into the 8 band.
					if (goalRadius - zzz <= 4f) {
						//进入射门线4米 
						this.isCutIn = true;
					} else if (goalRadius - zzz <= 8f && !this.isExe8m) {
						// isExe8m is set at once, so the 50% roll is made only once in that band.
						this.isExe8m = true;
						if (CCMath.Randaom1_101 () > 50) {
							//利用第8米误差，50%几率直接突破
							this.isCutIn = true;
						}

					} else if (playerDisOfDoor <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null) {
						//判断大门与防守人的连线，与球员和大门的连线是否大于一个角度
						float defenderDisOfPlayer = currentBaller.disBetweenTwoPoints (
							                            currentBaller.transform.position,
							                            currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
						Vector3 ddd = new Vector3 (0f, 0f, direction * 52.5f) - this.transform.position;
						Vector3 eee = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - this.transform.position;
						// github is the angle in degrees (0 to 180) between ddd and eee. A cut-in
						// needs it above 60 while the defender is more than 5 away.
						float github = Vector3.Angle (ddd.normalized, eee.normalized);
						if (defenderDisOfPlayer > 5f && github > 60f) {

							this.isCutIn = true;
						}
					}

					if (this.isCutIn) {
						
						// The cut-in target sits 0.5 beyond goalRadius on the attacked end, in the
						// middle of the goal line.
						moveTo = new Vector3 (0f, 0f, (goalRadius + 0.5f) * direction);
						currentBaller.TurnToAtOnce (moveTo);
					}
				}
				// Example: z = 40 with attackForward.z = 1 and |x| = 12 passes the test, since 40
				// ≥ 35 and 12 ≤ 20.
				if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f &&
				    Mathf.Abs (currentBaller.transform.position.x) <= 20f && !this.isDribblingInGoal) {
					this.isDribblingInGoal = true;
					currentBaller.checkDribblingBall (moveTo);

				}
				// openGoalCheck is called on every frame that the ball's |z| is at least 52.5.
				if (Mathf.Abs (ball.transform.position.z) >= 52.5f) {
					ball.openGoalCheck ();
				}
				// The routine also stops as soon as possessingBaller is anyone else.
				if (currentBaller.stopAI || (CoreGameManager.current.possessingBaller != currentBaller)) {
					this.stopThisAi (currentBaller);
					yield break;

				}
				// Target and facing are both moveTo, at the player's maximum velocity.
				currentBaller.ForwardTo (moveTo, currentBaller.getMaxVelocity (), moveTo);

				// elapsed is advanced after the wait, with GM.current.deltaTime.
				yield return new WaitForEndOfFrame ();
				elapsed += GM.current.deltaTime;
			}
			this.stopThisAi (currentBaller);
			yield break;
		}
	}

	/// <summary>
	/// Undoes the skill's player and animator state. It does not end the coroutine, so each caller
	/// follows it with yield break.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20362)) {
			IFix.WrappersManagerImpl.GetPatch (20362).__Gen_Wrap_7 (this, currentBaller);
			return;
		}
		{
			currentBaller.useRootMotionBySkill = false;
			currentBaller.skillDribblingAIForbitStealTime = -1f;
			currentBaller.isHeadIKEnabled = true;
			CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator ();
			if (currentBaller.stopTickMoveTo) {
				currentBaller.stopTickMoveTo = false;
			}
			return;
		}
	}
}
