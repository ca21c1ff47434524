using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GFDataCenter;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
#if false // a fragment of an iterator whose other parts are lost; nothing uses it
	private sealed partial class ese : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return agjr;
			}
		}
	}
#endif
	/// <summary>
	/// Coroutine state machine: it submits the golden awards result, waits for sync, records
	/// success or failure in GM.current.submitWrapperType and then opens the result board. Reset is
	/// not supported, so a new instance is needed for each run.
	/// </summary>
	private sealed class GoldenAwardsSettlementIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		private GoldenAwardsSettlementWrapper wrapper;
		[System.Diagnostics.DebuggerHidden]
		public GoldenAwardsSettlementIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
				state = -1;
				// UnSubmit is set first so that, while the sync is still pending, nothing reads
				// the result of an earlier match as a finished submit.
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				GoldenAwardsMatchWrapper goldenAwardsMatchWrapper = GM.current.getDelivery<GoldenAwardsMatchWrapper>();
				wrapper = new GoldenAwardsSettlementWrapper();
				wrapper.ourGoal = cGM.teamA.score;
				wrapper.npcGoal = cGM.teamB.score;
				wrapper.our = cGM.teamA.teamStatisticData;
				wrapper.their = cGM.teamB.teamStatisticData;
				wrapper.useJoyBtnWin = cGM.useHandPlayNumber;
				wrapper.goldenAwardsTeamId = goldenAwardsMatchWrapper.goldenAwardsTeamId;
				// Yielding the started coroutine suspends this iterator until wrapper.sync()
				// completes; only then is hasServerError checked.
				current = cGM.StartCoroutine(wrapper.sync());
				state = 1;
				return true;
			case 1:
				state = -1;
				// On a server error the submit state is set to SubmitFail and the iterator ends,
				// so no result board opens and nothing is delivered for the board to read.
				if (wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				// The wrapper is stored as a delivery before the board opens, since the board's
				// loadData is called afterwards and runs on what was delivered.
				GM.current.setDelivery<GoldenAwardsSettlementWrapper>(wrapper);
				// A 0.4 second pause comes between a successful submit and opening the result
				// board.
				current = new WaitForSeconds(0.4f);
				state = 2;
				return true;
			case 2:
				state = -1;
				CMM.current.ui.show<GoldenAwardsMatchResultBoard>().loadData();
				return false;
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class ArenaSettlementIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		[System.Diagnostics.DebuggerHidden]
		public ArenaSettlementIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
			{
				state = -1;
				ArenaSettlementWrapper arenaSettlementWrapper = new ArenaSettlementWrapper();
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				// When this client runs as "runasclient" it is team B from its own point of view,
				// so the sides are swapped: teamB's score and stats become "our" and teamA's
				// become "their".
				if (GM.current.playerClub.pvpState != "runasclient")
				{
					arenaSettlementWrapper.ourGoal = cGM.teamA.score;
					arenaSettlementWrapper.npcGoal = cGM.teamB.score;
					arenaSettlementWrapper.our = cGM.teamA.teamStatisticData;
					arenaSettlementWrapper.their = cGM.teamB.teamStatisticData;
					arenaSettlementWrapper.useJoyBtnWin = cGM.useHandPlayNumber;
					arenaSettlementWrapper.arenaClubId = -1;
					// Arena results are never synced here, so the submit state goes straight to
					// SubmitSuccess and the board is shown after 0.4 seconds regardless of any
					// server reply.
					GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
					GM.current.setDelivery<ArenaSettlementWrapper>(arenaSettlementWrapper);
					current = new WaitForSeconds(0.4f);
					state = 1;
					return true;
				}
				arenaSettlementWrapper.ourGoal = cGM.teamB.score;
				arenaSettlementWrapper.npcGoal = cGM.teamA.score;
				arenaSettlementWrapper.our = cGM.teamB.teamStatisticData;
				arenaSettlementWrapper.their = cGM.teamA.teamStatisticData;
				arenaSettlementWrapper.useJoyBtnWin = cGM.useHandPlayNumber;
				arenaSettlementWrapper.arenaClubId = -1;
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.setDelivery<ArenaSettlementWrapper>(arenaSettlementWrapper);
				current = new WaitForSeconds(0.4f);
				state = 2;
				return true;
			}
			case 1:
				state = -1;
				CMM.current.ui.show<PVPMatchResultBoard>().loadData();
				return false;
			case 2:
				state = -1;
				CMM.current.ui.show<PVPMatchResultBoard>().loadData();
				return false;
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class EliteCareerSettlementIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		private EliteCareerMatchOutputWrapper wrapper;
		[System.Diagnostics.DebuggerHidden]
		public EliteCareerSettlementIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
			{
				state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				EliteCareerMatchInputWrapper eliteCareerMatchInputWrapper = GM.current.getDelivery<EliteCareerMatchInputWrapper>();
				wrapper = new EliteCareerMatchOutputWrapper();
				List<float> statValues = new List<float>();
				string[] statKeys = MatchData.NameKeys.Keys.ToArray();
				foreach (string key in statKeys)
				{
					float statValue = ((!cGM.teamA.teamStatisticData.isType<float>(key)) ? cGM.teamA.teamStatisticData.getValue<int>(key) : (cGM.teamA.teamStatisticData.getValue<float>(key) * 100f));
					statValues.Add(statValue);
				}
				wrapper.ourGoal = cGM.teamA.score;
				wrapper.npcGoal = cGM.teamB.score;
				wrapper.our = cGM.teamA.teamStatisticData;
				wrapper.their = cGM.teamB.teamStatisticData;
				wrapper.careerSmallId = eliteCareerMatchInputWrapper.careerSmallId;
				// The match type sent for elite career settlement is always 5.
				wrapper.matchType = 5;
				wrapper.useJoyBtnWin = cGM.useHandPlayNumber;
				wrapper.returnValues = statValues.ToArray();
				current = cGM.StartCoroutine(wrapper.sync());
				state = 1;
				return true;
			}
			case 1:
			{
				state = -1;
				if (wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.setDelivery<EliteCareerMatchOutputWrapper>(wrapper);
				current = new WaitForSeconds(0.4f);
				state = 2;
				return true;
			}
			case 2:
			{
				state = -1;
				EliteMatchResultBoard eliteMatchResultBoard = CMM.current.ui.show<EliteMatchResultBoard>();
				eliteMatchResultBoard.loadData();
				eliteMatchResultBoard.transform.CCShow(true);
				return false;
			}
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class FriendChallengeSettlementIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		private FriendChallengeSettlementWrapper wrapper;
		[System.Diagnostics.DebuggerHidden]
		public FriendChallengeSettlementIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
			{
				state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				// The result of this lookup is discarded; the room id is read from
				// playerClub.challengeRoomId instead.
				GM.current.getDelivery<ChallengeWrapper>();
				wrapper = new FriendChallengeSettlementWrapper();
				List<float> ourValues = new List<float>();
				List<float> opponentValues = new List<float>();
				string[] statKeys = MatchData.NameKeys.Keys.ToArray();
				float ourValue = 0f;
				float opponentValue = 0f;
				// Team A and team B are flattened with the same rule and the same key order, so
				// ourValues[i] and opponentValues[i] always describe the same stat.
				for (int i = 0; i < statKeys.Length; i++)
				{
					string key = statKeys[i];
					ourValue = ((!cGM.teamA.teamStatisticData.isType<float>(key)) ? cGM.teamA.teamStatisticData.getValue<int>(key) : (cGM.teamA.teamStatisticData.getValue<float>(key) * 100f));
					ourValues.Add(ourValue);
					ourValue = 0f;
					opponentValue = ((!cGM.teamB.teamStatisticData.isType<float>(key)) ? cGM.teamB.teamStatisticData.getValue<int>(key) : (cGM.teamB.teamStatisticData.getValue<float>(key) * 100f));
					opponentValues.Add(opponentValue);
					opponentValue = 0f;
				}
				wrapper.challengeId = GM.current.playerClub.challengeRoomId;
				wrapper.ourGoal = cGM.teamA.score;
				wrapper.npcGoal = cGM.teamB.score;
				wrapper.our = cGM.teamA.teamStatisticData;
				wrapper.their = cGM.teamB.teamStatisticData;
				wrapper.useJoyBtnWin = cGM.useHandPlayNumber;
				wrapper.ourValues = ourValues.ToArray();
				wrapper.opponentValues = opponentValues.ToArray();
				current = cGM.StartCoroutine(wrapper.sync());
				state = 1;
				return true;
			}
			case 1:
			{
				state = -1;
				if (wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.setDelivery<FriendChallengeSettlementWrapper>(wrapper);
				current = new WaitForSeconds(0.4f);
				state = 2;
				return true;
			}
			case 2:
			{
				state = -1;
				FriendChallengeMatchResultBoard friendChallengeMatchResultBoard = CMM.current.ui.show<FriendChallengeMatchResultBoard>();
				friendChallengeMatchResultBoard.loadData();
				friendChallengeMatchResultBoard.transform.CCShow(true);
				return false;
			}
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class DelayedBallFxIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public float time;
		public string ballSkillName;
		public float duration;
		[System.Diagnostics.DebuggerHidden]
		public DelayedBallFxIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			switch (state)
			{
			case 0:
				state = -1;
				// The effect is switched on only after the delay has passed; the football keeps
				// isFx and fxDuration, which are set here and not cleared here.
				current = new WaitForSeconds(time);
				state = 1;
				return true;
			case 1:
				state = -1;
				CoreGameManager.current.showOrHideBallFx(true, ballSkillName);
				CoreGameManager.current.football.isFx = true;
				CoreGameManager.current.football.fxDuration = duration;
				return false;
			default:
				return false;
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	/// <summary>
	/// Waits out the slow-motion shot and then restores normal time and closes the shot camera.
	/// With slowType 1 it waits a fixed time; otherwise it polls each frame for up to about 3
	/// seconds.
	/// </summary>
	private sealed class ShootCameraIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		private float elapsed;
		private float maxWait;
		[System.Diagnostics.DebuggerHidden]
		public ShootCameraIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			bool checkBall = true;
			switch (state)
			{
			default:
				return false;
			case 0:
			{
				state = -1;
				float waitTime = 0f;
				if (cGM.playAnimKeyTime)
				{
					waitTime = cGM.AnimKeyTime;
				}
				else
				{
					// A random wait of 0.5 to 0.8 seconds is divided by the current time scale so
					// it stays the same in game time, then multiplied by 1.75. For example, 0.6 at
					// scale 0.5 becomes 1.2, then 2.1.
					waitTime = UnityEngine.Random.Range(0.5f, 0.8f);
					// A shot taken within 20 units of the goalmouth uses the animation key time
					// instead. A copy of it is divided by the time scale, so AnimKeyTime stays as
					// the skill set it, and it is then doubled for the wait.
					if (Vector3.Distance(cGM.shootPoint, CoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint) < 20f)
					{
						waitTime = cGM.AnimKeyTime;
						// Dividing by a zero time scale is skipped, and the unscaled value is used
						// instead.
						if (cGM.currentTimeScale != 0f)
						{
							waitTime = waitTime / cGM.currentTimeScale;
						}
						waitTime *= 2f;
					}
					else
					{
						if (cGM.currentTimeScale != 0f)
						{
							waitTime /= cGM.currentTimeScale;
						}
						waitTime *= 1.75f;
					}
				}
				// The key-time flag is consumed once, so the next shot falls back to the random
				// wait unless the flag is set again.
				if (CoreGameManager.current.playAnimKeyTime)
				{
					CoreGameManager.current.playAnimKeyTime = false;
				}
				if (cGM.slowType == 1)
				{
					current = new WaitForSeconds(waitTime);
					state = 1;
					return true;
				}
				elapsed = 0f;
				maxWait = 3f;
				break;
			}
			case 1:
				state = -1;
				// After the fixed wait in slow type 1 the ball is not polled again; the coroutine
				// goes straight to restoring time.
				checkBall = false;
				break;
			case 2:
				state = -1;
				// Elapsed time comes from GM.current.deltaTime, not Time.deltaTime. This keeps
				// maxWait measured on the game's own clock while time is scaled.
				elapsed += GM.current.deltaTime;
				break;
			}
			// Polling continues while the ball stays within 52 units of the centre on z, play is
			// in the Normal state and the 3 second cap has not passed. Leaving any one of these
			// ends the slow motion.
			if (checkBall && Mathf.Abs(cGM.football.transform.position.z) <= 52f && cGM.matchState == MatchState.Normal && elapsed <= maxWait)
			{
				current = new WaitForEndOfFrame();
				state = 2;
				return true;
			}
			GM.current.StopScaleTime();
			Vector3 ballPosition = cGM.football.transform.position;
			Vector3 cameraPosition = cGM.switchCameras.current.transform.position;
			// y is cleared so that diff is the distance across the ground between the ball and the
			// active camera, leaving out height.
			ballPosition.y = 0f;
			cameraPosition.y = 0f;
			cGM.diff = Vector3.Distance(ballPosition, cameraPosition);
			cGM.followDirection = (ballPosition - cGM.shootPoint).normalized;
			cGM.needShowShootCamera = true;
			cGM.closeShootCamera();
			return false;
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class HeadShootCameraIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		public float delay;
		[System.Diagnostics.DebuggerHidden]
		public HeadShootCameraIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			switch (state)
			{
			case 0:
				state = -1;
				// When key timing is active it overrides the delay the caller passed in.
				if (manager.playAnimKeyTime)
				{
					delay = manager.AnimKeyTime;
				}
				current = new WaitForSeconds(delay);
				state = 1;
				return true;
			case 1:
				state = -1;
				if (manager.playAnimKeyTime)
				{
					manager.playAnimKeyTime = false;
				}
				GM.current.StopScaleTime();
				manager.closeHeadShootCamera();
				return false;
			default:
				return false;
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class CornerCameraIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public CoreGameManager manager;
		private float elapsed;
		[System.Diagnostics.DebuggerHidden]
		public CornerCameraIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
				state = -1;
				elapsed = 0f;
				break;
			case 1:
				state = -1;
				break;
			}
			if (!(elapsed < 4.4f))
			{
				cGM.closeCornerCamera();
				return false;
			}
			// This uses Time.deltaTime, so the 4.4 second corner camera runs on scaled time and
			// lasts longer in real time while slow motion is on.
			elapsed += Time.deltaTime;
			current = new WaitForEndOfFrame();
			state = 1;
			return true;
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
	private sealed class BreakthrowCameraIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
		private int state;
		private object current;
		public float delay;
		public CoreGameManager manager;
		[System.Diagnostics.DebuggerHidden]
		public BreakthrowCameraIterator(int state)
		{
			this.state = state;
		}
		[System.Diagnostics.DebuggerHidden]
		void System.IDisposable.Dispose()
		{
		}
		bool System.Collections.IEnumerator.MoveNext()
		{
			CoreGameManager cGM = manager;
			switch (state)
			{
			default:
				return false;
			case 0:
				state = -1;
				// The delay is split: scaled time stops after the first 30 percent, and the camera
				// closes after the remaining 70 percent. For example, a delay of 2 gives 0.6 s and
				// then 1.4 s.
				current = new WaitForSeconds(delay * 0.3f);
				state = 1;
				return true;
			case 1:
				state = -1;
				GM.current.StopScaleTime();
				current = new WaitForSeconds(delay * 0.7f);
				state = 2;
				return true;
			case 2:
				state = -1;
				cGM.closeBreakthrowCamera();
				return false;
			}
		}
		object System.Collections.Generic.IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
		[System.Diagnostics.DebuggerHidden]
		void System.Collections.IEnumerator.Reset()
		{
			throw new System.NotSupportedException();
		}
		object System.Collections.IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
}
