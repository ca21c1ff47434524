/*
 * Runs a dribbling skill as a per-frame coroutine. It follows the same route as the winger skill:
 * a random wide target at the attacking end first, then a turn to the goal-line centre once a
 * cut-in condition fires. The automatic logic here also asks canPass, and a pass suppresses the
 * shot and must hold for half a second before it is taken. execute hands the enumerator to an IFix
 * patch when one is registered for its id, and otherwise to executeRoutine. Every exit from
 * executeRoutine goes through stopThisAi.
 */
using UnityEngine;
using System.Collections;
public class XiaDiKuangFengSkillAI : DribblingAI{
	/// <summary>
	/// Once true, moveTo stays at the goal-line centre and the cut-in checks stop.
	/// </summary>
	private bool isCutIn;
	private bool isExe8m;
	/// <summary>
	/// Allows at most one checkDribblingBall call per run. All three flags are reset when
	/// executeRoutine starts.
	/// </summary>
	private bool isDribblingInGoal;
	/// <summary>
	/// level++ builds on the base constructor's value. Of the two priority assignments,
	/// HighesetHigher is the one that remains.
	/// </summary>
	public XiaDiKuangFengSkillAI():base(){
		this.ratio = 0.539f;
		this.priority = AIPriority.Low;
		level++;
		param = AnimatorParam.Dribbling;
		this.type = AIType.Initiative;
		this.priority = AIPriority.HighesetHigher;
	}
	/// <summary>
	/// IFix patch id 20374 replaces executeRoutine when it is registered.
	/// </summary>
	protected override IEnumerator execute(Baller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched (20374))
			return IFix.WrappersManagerImpl.GetPatch (20374).__Gen_Wrap_95 (this, currentBaller);
		return this.executeRoutine (currentBaller);
	}

	private IEnumerator executeRoutine(Baller currentBaller)
	{
		{
			this.isCutIn = false;
			this.isExe8m = false;
			this.isDribblingInGoal = false;
			float goalRadius = GM.current.field.Length * 0.5f;
			// direction is ±1, the sign of the opponent goal's z. For example, z = 52.5 gives 1.
			float direction = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs (currentBaller.theOtherTeam.goalmouthCenterPoint.z);
			Vector3 moveTo = new Vector3 (0, 0, (goalRadius + 0.5f) * direction);
			Football ball = CoreGameManager.current.football;
			float attackForward = currentBaller.team.attackForward.z;
			float burstPointX = currentBaller.transform.position.x;
			float burstPointZ = 0f;
			// The flank x is random, between 26 and 33 for a player on the positive side,
			// otherwise between -33 and -26.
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
			// The sound effect is taken from the first entry in the player's skills list.
			string skillAudioName = currentBaller.data.skills [0].soundEffectId;
			CMM.current.playSoundEffectBackup1 ("Audio/skillAudio/" + skillAudioName + "");
			CoreGameManager.current.footBallAnimatorController.playDaiQiu (currentBaller, out this.dribblingTimeLimit);
			float elapsed = 0f;
			// delayPassCheckTime only drops on frames where canPass holds, so a pass needs 0.5 s
			// of such frames. For example, at 60 fps that is about 31 frames.
			float delayPassCheckTime=0.5f;
			float checkInterval = 0.1f;
			// The loop lasts while isSkillXiaDiKuangFeng holds, advancing once per frame.
			while (currentBaller.isSkillXiaDiKuangFeng()) {
				if (!this.isMatchNormal ()) {
					this.stopThisAi (currentBaller);
					yield break;
				}
				// Automatic decisions apply in AutoPlay or to teamB.
				if (CoreGameManager.current.playMode == PlayMode.AutoPlay || (currentBaller.team==CoreGameManager.current.teamB)) {
					bool canShoot = this.canShoot (currentBaller);
					bool canPass = this.canPass (currentBaller);
					// While a pass is possible the shot is suppressed, even before the pass delay
					// runs out.
					if (canPass) {
						delayPassCheckTime-=GM.current.deltaTime;
						canShoot = false;
				
					}
					// Unlike the pass exit, this shot exit sets no isDribblingThink flag.
					if (canShoot) {
						this.stopThisAi (currentBaller);
						yield break;
					}

					if (canPass &&(delayPassCheckTime<0)) {
						this.stopThisAi (currentBaller);
						currentBaller.isDribblingThinkPassOK = true;
						yield break;
					}


					float dis = currentBaller.disBetweenTwoPoints (currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
					// When far from goal (more than 24) yet with positive z * attackForward.z, and
					// isSkillLianShiFangShou holds, 0.1 s of such frames leads to a pass.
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
					// |z| is compared with goalRadius. For example, 52.5 - 50 = 2.5 cuts in at
					// once, while 52.5 - 47 = 5.5 lands in the 8 band.
					if (goalRadius - zzz <= 4f) {
						//进入射门线4米 
						this.isCutIn = true;
					} else if (goalRadius - zzz <= 8f && !this.isExe8m) {
						// isExe8m is set at once, so the roll is made only once in the band.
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
						// github is the angle in degrees between ddd and eee. A cut-in needs more
						// than 60 degrees with the defender more than 5 away.
						float github = Vector3.Angle (ddd.normalized, eee.normalized);
						if (defenderDisOfPlayer > 5f && github > 60f) {

							this.isCutIn = true;
						}
					}

					if (this.isCutIn) {
						
						// The goal-line target lies 0.5 past goalRadius on the attacked end.
						moveTo = new Vector3 (0f, 0f, (goalRadius + 0.5f) * direction);
						currentBaller.TurnToAtOnce (moveTo);
					}
				}
				// Example: z = 38, attackForward.z = 1, x = -15 passes the test, since 38 ≥ 35 and
				// |x| ≤ 20.
				if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f &&
				    Mathf.Abs (currentBaller.transform.position.x) <= 20f && !this.isDribblingInGoal) {
					this.isDribblingInGoal = true;
					currentBaller.checkDribblingBall (moveTo);

				}
				// openGoalCheck is repeated on each frame the ball is at or past |z| = 52.5.
				if (Mathf.Abs (ball.transform.position.z) >= 52.5f) {
					ball.openGoalCheck ();
				}
				// Losing possession to anyone else ends the skill.
				if (currentBaller.stopAI || (CoreGameManager.current.possessingBaller != currentBaller)) {
					this.stopThisAi (currentBaller);
					yield break;

				}
				// The player moves toward moveTo and faces it, at maximum velocity.
				currentBaller.ForwardTo (moveTo, currentBaller.getMaxVelocity (), moveTo);

				yield return new WaitForEndOfFrame ();
				elapsed += GM.current.deltaTime;
			}
			this.stopThisAi (currentBaller);
			yield break;
		}
	}


	/// <summary>
	/// Restores root motion, steal time, head IK and the dribble animator. Callers still yield
	/// break themselves.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller){
		if (IFix.WrappersManagerImpl.IsPatched (20382)) {
			IFix.WrappersManagerImpl.GetPatch (20382).__Gen_Wrap_7 (this, currentBaller);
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
