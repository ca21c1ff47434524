/*
 * Nested iterator classes of CoreGameManager that run as Unity coroutines once a match ends, one
 * class per match mode. Each instance runs in three steps. The first step builds a mode-specific
 * result wrapper from the owner's teamA and teamB scores and statistics, caches it with
 * saveCacheMatchData, starts the wrapper's sync() on the owner and yields that coroutine. The
 * second step stops with SubmitFail if hasServerError is set; otherwise it marks SubmitSuccess,
 * removes the cached match data and waits 0.4 seconds. The third step shows a result board. The
 * public owner field must be assigned before the first MoveNext, and GM.current.submitWrapperType
 * carries the submit status while the routine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
	private sealed partial class LeagueMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		/// <summary>
		/// Non-generic Current for LeagueMatchDismissRoutine, whose fields and MoveNext are in the
		/// later partial declaration of the same class; it returns the same currentValue as the
		/// generic Current there.
		/// </summary>
		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	private sealed class PreCupMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		/// <summary>
		/// Step selector: 0 runs the first step, 1 resumes after sync finishes and 2 resumes after
		/// the delay. -1 means a step is running or the routine has ended, so further MoveNext
		/// calls return false.
		/// </summary>
		private int state;
		/// <summary>
		/// The value handed to Unity after each true MoveNext: first the Coroutine running sync(),
		/// then a WaitForSeconds.
		/// </summary>
		private object currentValue;
		/// <summary>
		/// Must be set before the first MoveNext. Step 0 reads teamA, teamB and GetResultLog from
		/// it and uses it to start the nested sync coroutine.
		/// </summary>
		public CoreGameManager owner;
		/// <summary>
		/// Created in step 0 and kept so that steps 1 and 2 can read the server response and the
		/// submitted goals and statistics.
		/// </summary>
		private LaunchPreCupMatchChallengeResult result;

		/// <summary>
		/// The argument only chooses the starting step; callers start at 0, and any value other
		/// than 0, 1 or 2 makes the first MoveNext return false.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public PreCupMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		/// <summary>
		/// Nothing to release. It makes no call to stop the sync coroutine started on the owner.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Each case sets state to -1 before doing its work and stores the next step number only
		/// when it yields. As a result, an early return false after a failed submit also ends the
		/// routine for good.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				// The status is reset to UnSubmit before the submit begins, so any reader sees an
				// unsubmitted state until step 1 decides success or failure.
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.result = new LaunchPreCupMatchChallengeResult();
				this.result.matchId = GM.current.playerClub.matchId;
				this.result.ourGoal = manager.teamA.score;
				this.result.enemyGoal = manager.teamB.score;
				this.result.our = manager.teamA.teamStatisticData;
				this.result.their = manager.teamB.teamStatisticData;
				// GetResultLog is serialized to a JSON string with LitJson and sent as one text
				// field.
				this.result.resultDetail = JsonMapper.ToJson(manager.GetResultLog());
				this.result.insertId = GM.current.playerClub.cupMatchinsertId;
				// The result is cached before the network call. On failure it stays cached,
				// because removeCacheMatchData is reached only after a successful sync.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.result);
				// Yielding the Coroutine from StartCoroutine makes Unity resume this routine only
				// after sync() has finished, so step 1 sees the final hasServerError.
				this.currentValue = manager.StartCoroutine(this.result.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// On a server error the routine ends here with the cache still in place, and no
				// board is shown.
				if (this.result.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				// syncToMemory runs only after a response without a server error.
				this.result.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				// Hands the result on through setDelivery, the same mechanism from which the arena
				// routines read their challenge with getDelivery.
				GM.current.setDelivery<LaunchPreCupMatchChallengeResult>(this.result);
				GM.current.removeCacheMatchData();
				// Unity's WaitForSeconds uses scaled time, so the 0.4 second pause before the
				// board stretches if Time.timeScale is below 1.
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				// The board shows the goals and statistics stored on the result, not the live team
				// values, so it matches what was submitted.
				CupMatchResultBoard board = CMM.current.ui.show<CupMatchResultBoard>();
				CupMatchClub club = GM.current.playerClub.cupMatchInfoClub;
				board.loadData(club.badgeId, club.borderId, club.name, this.result.ourGoal, this.result.enemyGoal, this.result.our, this.result.their, club.clubId, club.clubAreaId, false);
				return false;
			}
			default:
				return false;
			}
		}

		/// <summary>
		/// Both Current properties return the same field, so generic and non-generic callers see
		/// the same yielded value.
		/// </summary>
		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// The routine cannot be rewound; create a new instance to submit again.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Same three-step flow as PreCupMatchDismissRoutine, but it submits a
	/// LaunchSocietyPreCupMatchChallengeResult and takes the opponent shown on the board from the
	/// player's cupMatchGuildClub.
	/// </summary>
	private sealed class SocietyPreCupMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Created in step 0 and read by the later steps, as in the other routines.
		/// </summary>
		private LaunchSocietyPreCupMatchChallengeResult result;

		[System.Diagnostics.DebuggerHidden]
		public SocietyPreCupMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		/// <summary>
		/// Nothing to release; the nested sync coroutine is not stopped here.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Cases run in order 0, 1, 2, each setting state to -1 first, so a failed submit in case 1
		/// ends the routine.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.result = new LaunchSocietyPreCupMatchChallengeResult();
				this.result.matchId = GM.current.playerClub.matchId;
				this.result.ourGoal = manager.teamA.score;
				this.result.enemyGoal = manager.teamB.score;
				this.result.our = manager.teamA.teamStatisticData;
				this.result.their = manager.teamB.teamStatisticData;
				this.result.resultDetail = JsonMapper.ToJson(manager.GetResultLog());
				this.result.insertId = GM.current.playerClub.cupMatchinsertId;
				// Caching comes before sync so that a failed submit leaves the data in the cache.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.result);
				this.currentValue = manager.StartCoroutine(this.result.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// On a server error the status becomes SubmitFail and the routine ends without a
				// board.
				if (this.result.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				this.result.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				// Done only after a successful sync, so a later getDelivery for this type sees
				// only accepted results.
				GM.current.setDelivery<LaunchSocietyPreCupMatchChallengeResult>(this.result);
				GM.current.removeCacheMatchData();
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				CupMatchResultBoard board = CMM.current.ui.show<CupMatchResultBoard>();
				CupMatchGuildClub guildClub = GM.current.playerClub.cupMatchGuildClub;
				// Badge, border and name come from highestClubInfo, while the two ids come from
				// the guild club's societyId and societyAreaId.
				board.loadData(guildClub.highestClubInfo.badgeId, guildClub.highestClubInfo.borderId, guildClub.highestClubInfo.name, this.result.ourGoal, this.result.enemyGoal, this.result.our, this.result.their, guildClub.societyId, guildClub.societyAreaId, false);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable; a new instance is needed.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Submits a FinishSocietyCupMatchWrapper with the same three steps, then shows the cup board
	/// together with before and after integral scores.
	/// </summary>
	private sealed class CupLeagueMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Created in step 0. After a successful sync, step 2 also reads its beforeScore and
		/// afterScore, which this routine never sets itself.
		/// </summary>
		private FinishSocietyCupMatchWrapper wrapper;

		[System.Diagnostics.DebuggerHidden]
		public CupLeagueMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.wrapper = new FinishSocietyCupMatchWrapper();
				this.wrapper.ourGoal = manager.teamA.score;
				this.wrapper.enemyGoal = manager.teamB.score;
				this.wrapper.our = manager.teamA.teamStatisticData;
				this.wrapper.their = manager.teamB.teamStatisticData;
				// Here the JSON result log goes into a field named ResultLog instead of
				// resultDetail.
				this.wrapper.ResultLog = JsonMapper.ToJson(manager.GetResultLog());
				this.wrapper.insertId = GM.current.playerClub.cupMatchinsertId;
				this.wrapper.matchId = GM.current.playerClub.matchId;
				// The wrapper is cached before the request and removed from the cache only in the
				// success branch of step 1.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.wrapper);
				this.currentValue = manager.StartCoroutine(this.wrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// A server error ends the routine, leaving the cached wrapper and SubmitFail as
				// the status.
				if (this.wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				this.wrapper.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.setDelivery<FinishSocietyCupMatchWrapper>(this.wrapper);
				GM.current.removeCacheMatchData();
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				CupMatchResultBoard cupMatchResultBoard = CMM.current.ui.show<CupMatchResultBoard>();
				OpponentSocietyClub opponentClub = GM.current.playerClub.opponentClub;
				// Opponent details come from opponentClub.matchSocietyClub; the area id argument
				// is a fixed -99 rather than a field.
				cupMatchResultBoard.loadData(opponentClub.matchSocietyClub.badgeId, opponentClub.matchSocietyClub.borderId, opponentClub.matchSocietyClub.name, this.wrapper.ourGoal, this.wrapper.enemyGoal, this.wrapper.our, this.wrapper.their, opponentClub.matchSocietyClub.id, -99, false);
				// loadIntegral is called after loadData on the same board, with the two scores
				// read from the wrapper after sync.
				cupMatchResultBoard.loadIntegral(this.wrapper.beforeScore, this.wrapper.afterScore);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable; create a new routine instead.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Submits a LaunchCupMatchChallengeResult and shows the cup board with the opponent taken from
	/// the player's cupMatchRankGroupInfo.
	/// </summary>
	private sealed class CupMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Holds the submitted wrapper across steps so that step 2 can pass the same goals and
		/// statistics to the board.
		/// </summary>
		private LaunchCupMatchChallengeResult wrapper;

		[System.Diagnostics.DebuggerHidden]
		public CupMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Same three-step order as the other cup routines; state is -1 during each step and after
		/// the last one.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.wrapper = new LaunchCupMatchChallengeResult();
				this.wrapper.ourGoal = manager.teamA.score;
				this.wrapper.enemyGoal = manager.teamB.score;
				this.wrapper.our = manager.teamA.teamStatisticData;
				this.wrapper.their = manager.teamB.teamStatisticData;
				this.wrapper.ResultLog = JsonMapper.ToJson(manager.GetResultLog());
				// discard is set to 0 explicitly before caching and syncing.
				this.wrapper.discard = 0;
				this.wrapper.insertId = GM.current.playerClub.cupMatchinsertId;
				this.wrapper.matchId = GM.current.playerClub.matchId;
				// Cached before sync; the cache is cleared only once the server accepts the
				// submit.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.wrapper);
				this.currentValue = manager.StartCoroutine(this.wrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// On a server error the routine stops with SubmitFail, and the later steps never
				// run.
				if (this.wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				this.wrapper.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				// Stored for later getDelivery<LaunchCupMatchChallengeResult> callers, and only on
				// success.
				GM.current.setDelivery<LaunchCupMatchChallengeResult>(this.wrapper);
				GM.current.removeCacheMatchData();
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				CupMatchResultBoard cupMatchResultBoard = CMM.current.ui.show<CupMatchResultBoard>();
				CupMatchRankGroupInfo cupMatchRankGroupInfo = GM.current.playerClub.cupMatchRankGroupInfo;
				// clubId and clubAreaId of the rank group info identify the opponent on the board.
				cupMatchResultBoard.loadData(cupMatchRankGroupInfo.badgeId, cupMatchRankGroupInfo.borderId, cupMatchRankGroupInfo.name, this.wrapper.ourGoal, this.wrapper.enemyGoal, this.wrapper.our, this.wrapper.their, cupMatchRankGroupInfo.clubId, cupMatchRankGroupInfo.clubAreaId, false);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Submits a LaunchPKMatchChallengeResult keyed by the player's pKMatchScheduleId, then shows
	/// the cup board. Unlike the cup routines, it stores nothing with setDelivery.
	/// </summary>
	private sealed class PKMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Uses goal0 and goal1 for team A and team B goals instead of ourGoal and enemyGoal.
		/// </summary>
		private LaunchPKMatchChallengeResult wrapper;

		[System.Diagnostics.DebuggerHidden]
		public PKMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Three steps as in the other routines; success is marked before the cache is cleared and
		/// the delay begins.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.wrapper = new LaunchPKMatchChallengeResult();
				this.wrapper.goal0 = manager.teamA.score;
				this.wrapper.goal1 = manager.teamB.score;
				this.wrapper.our = manager.teamA.teamStatisticData;
				this.wrapper.their = manager.teamB.teamStatisticData;
				// The JSON result log goes into detailResult for this mode.
				this.wrapper.detailResult = JsonMapper.ToJson(manager.GetResultLog());
				this.wrapper.discard = 0;
				this.wrapper.scheduleId = GM.current.playerClub.pKMatchScheduleId;
				// Cached before the request; the cache stays in place if step 1 sees a server
				// error.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.wrapper);
				this.currentValue = manager.StartCoroutine(this.wrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// Ends the routine with SubmitFail; no board is shown for a failed submit.
				if (this.wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				this.wrapper.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				// After a successful submit the cache is removed, and the routine moves straight
				// to the delay without a setDelivery call.
				GM.current.removeCacheMatchData();
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				CupMatchResultBoard cupMatchResultBoard = CMM.current.ui.show<CupMatchResultBoard>();
				PKMatchSchedulePlayerInfo pKMatchSchedulePlayerInfo = GM.current.playerClub.pKMatchSchedulePlayerInfo;
				// The opponent name, badge and club id come from pKMatchSchedulePlayerInfo; the
				// area id argument is a fixed -99.
				cupMatchResultBoard.loadData(pKMatchSchedulePlayerInfo.badgeId, pKMatchSchedulePlayerInfo.borderId, pKMatchSchedulePlayerInfo.name, this.wrapper.goal0, this.wrapper.goal1, this.wrapper.our, this.wrapper.their, pKMatchSchedulePlayerInfo.clubId, -99, false);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Submits a LaunchWorldBossChallengeResult and then shows the cup board with extra world boss
	/// progress. The player's exp and level are recorded before the submit so that the board can
	/// compare them with the values after.
	/// </summary>
	private sealed class WorldBossMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Player club exp captured in step 0, before sync can change it, and passed to the board
		/// as the starting value.
		/// </summary>
		private int tempExp;
		/// <summary>
		/// Player club level captured with tempExp for the same before-and-after comparison.
		/// </summary>
		private int tempLevel;
		private LaunchWorldBossChallengeResult wrapper;

		[System.Diagnostics.DebuggerHidden]
		public WorldBossMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				// No result log is serialized in this mode; only goals, statistics and discard are
				// filled in.
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				// Read before sync starts, so these are the values from before the submit.
				this.tempExp = GM.current.playerClub.exp;
				this.tempLevel = GM.current.playerClub.level;
				this.wrapper = new LaunchWorldBossChallengeResult();
				this.wrapper.goal0 = manager.teamA.score;
				this.wrapper.goal1 = manager.teamB.score;
				this.wrapper.our = manager.teamA.teamStatisticData;
				this.wrapper.their = manager.teamB.teamStatisticData;
				this.wrapper.discard = 0;
				// Cached before sync, like every other mode, and removed only after success.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.wrapper);
				this.currentValue = manager.StartCoroutine(this.wrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// A server error ends the routine with SubmitFail and without a board.
				if (this.wrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				this.wrapper.syncToMemory();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.removeCacheMatchData();
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				CupMatchResultBoard cupMatchResultBoard = CMM.current.ui.show<CupMatchResultBoard>();
				GoldenAwardsTeam worldBossTeam = GM.current.playerClub.worldBossTeam;
				// The badge, border and ids are fixed numbers here, and the final argument is
				// true, unlike the other cup board calls.
				cupMatchResultBoard.loadData(25, 1, worldBossTeam.name, this.wrapper.goal0, this.wrapper.goal1, this.wrapper.our, this.wrapper.their, -99, -99, true);
				// exp, level, score, energy and addExp are read from the wrapper after a
				// successful sync and shown next to the saved before values.
				cupMatchResultBoard.loadWorldBossData(this.tempExp, this.tempLevel, this.wrapper.exp, this.wrapper.level, this.wrapper.score, this.wrapper.energy, this.wrapper.addExp);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Submits an ArenaSettlementWrapper for the arena club chosen earlier, then shows
	/// ArenaMatchResultBoard for that club. The challenge must already be stored with
	/// setDelivery&lt;ChallengeClubWrapper&gt; before this routine starts.
	/// </summary>
	private sealed class ArenaMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Read with getDelivery in step 0 and kept for step 2, where its arenaClubId selects the
		/// club for the board.
		/// </summary>
		private ChallengeClubWrapper challenge;
		/// <summary>
		/// The settlement sent to the server and stored with setDelivery after a successful submit.
		/// </summary>
		private ArenaSettlementWrapper settlementWrapper;

		[System.Diagnostics.DebuggerHidden]
		public ArenaMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Three steps as elsewhere, but step 1 has no syncToMemory call, and success stores the
		/// delivery before the cache is cleared.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				// getDelivery<ChallengeClubWrapper> is read before the settlement is built; step 0
				// dereferences its arenaClubId directly.
				this.challenge = GM.current.getDelivery<ChallengeClubWrapper>();
				this.settlementWrapper = new ArenaSettlementWrapper();
				this.settlementWrapper.ourGoal = manager.teamA.score;
				this.settlementWrapper.npcGoal = manager.teamB.score;
				this.settlementWrapper.our = manager.teamA.teamStatisticData;
				this.settlementWrapper.their = manager.teamB.teamStatisticData;
				// The owner's useHandPlayNumber is sent as useJoyBtnWin.
				this.settlementWrapper.useJoyBtnWin = manager.useHandPlayNumber;
				this.settlementWrapper.arenaClubId = this.challenge.arenaClubId;
				this.settlementWrapper.detailedResult = JsonMapper.ToJson(manager.GetResultLog());
				// Cached before the request; a failed submit leaves the cache in place.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.settlementWrapper);
				this.currentValue = manager.StartCoroutine(this.settlementWrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// On a server error the routine stops and no board is shown.
				if (this.settlementWrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				// Only a server-accepted settlement is stored for later
				// getDelivery<ArenaSettlementWrapper> callers.
				GM.current.setDelivery<ArenaSettlementWrapper>(this.settlementWrapper);
				GM.current.removeCacheMatchData();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				ArenaMatchResultBoard arenaMatchResultBoard = CMM.current.ui.show<ArenaMatchResultBoard>();
				// Picks the first club in playerClub.arenaClubs whose id equals the challenged
				// arenaClubId; if none matches, FirstOrDefault yields null, and that is what
				// loadData receives.
				ArenaClub arenaClub = UniLinq.Enumerable.FirstOrDefault<ArenaClub>(GM.current.playerClub.arenaClubs, (ArenaClub a) => a.id == this.challenge.arenaClubId);
				// The player's cupNumbers is read after the successful submit and passed to the
				// board with the club.
				arenaMatchResultBoard.loadData(arenaClub, GM.current.playerClub.cupNumbers);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Same flow as ArenaMatchDismissRoutine but for the super arena. It reads a
	/// SuperArenaChallengeWrapper delivered earlier and ends by showing LadderTournamentResultBoard
	/// in the LadderTournamentResult mode.
	/// </summary>
	private sealed class SuperArenaMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Taken from getDelivery in step 0. Its superArenaClub supplies the id sent to the server
		/// and the club shown in step 2.
		/// </summary>
		private SuperArenaChallengeWrapper challenge;
		/// <summary>
		/// Settlement sent by sync and stored with setDelivery once the server accepts it.
		/// </summary>
		private SuperArenaSettlementWrapper settlementWrapper;

		[System.Diagnostics.DebuggerHidden]
		public SuperArenaMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Step 0 builds and sends the settlement, step 1 checks the outcome and waits 0.4 seconds,
		/// and step 2 shows the board.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.challenge = GM.current.getDelivery<SuperArenaChallengeWrapper>();
				this.settlementWrapper = new SuperArenaSettlementWrapper();
				this.settlementWrapper.ourGoal = manager.teamA.score;
				this.settlementWrapper.npcGoal = manager.teamB.score;
				this.settlementWrapper.our = manager.teamA.teamStatisticData;
				this.settlementWrapper.their = manager.teamB.teamStatisticData;
				this.settlementWrapper.useJoyBtnWin = manager.useHandPlayNumber;
				// The club id comes from the delivered challenge, so the challenge must be stored
				// before this routine runs.
				this.settlementWrapper.superArenaClubId = this.challenge.superArenaClub.id;
				this.settlementWrapper.detailedResult = JsonMapper.ToJson(manager.GetResultLog());
				// Cached before the request and cleared in step 1 only on success.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.settlementWrapper);
				this.currentValue = manager.StartCoroutine(this.settlementWrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// A server error ends the routine with SubmitFail.
				if (this.settlementWrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				GM.current.setDelivery<SuperArenaSettlementWrapper>(this.settlementWrapper);
				GM.current.removeCacheMatchData();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				LadderTournamentResultBoard ladderTournamentResultBoard = CMM.current.ui.show<LadderTournamentResultBoard>();
				// The board receives the challenge's club object together with the result type,
				// not the submitted goals.
				ladderTournamentResultBoard.loadData(this.challenge.superArenaClub, BattleResultShowType.LadderTournamentResult);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	/// <summary>
	/// Tactician version of the super arena routine. It sends the tactician club's id and area id
	/// along with the player's tacticianCupMatch and shows LadderTournamentResultBoard in the
	/// TacticianResult mode.
	/// </summary>
	private sealed class TacticianMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		private int state;
		private object currentValue;
		public CoreGameManager owner;
		/// <summary>
		/// Delivered challenge read in step 0; its tacticianClub is used both for the settlement
		/// ids and for the final board.
		/// </summary>
		private TacticianChallengeWrapper challenge;
		/// <summary>
		/// Settlement sent by sync and handed on with setDelivery after a successful submit.
		/// </summary>
		private TacticianSettlementWrapper settlementWrapper;

		[System.Diagnostics.DebuggerHidden]
		public TacticianMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Three steps: submit, check and delay, then board. state stays -1 after any step that
		/// returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				this.challenge = GM.current.getDelivery<TacticianChallengeWrapper>();
				this.settlementWrapper = new TacticianSettlementWrapper();
				this.settlementWrapper.ourGoal = manager.teamA.score;
				this.settlementWrapper.npcGoal = manager.teamB.score;
				this.settlementWrapper.our = manager.teamA.teamStatisticData;
				this.settlementWrapper.their = manager.teamB.teamStatisticData;
				this.settlementWrapper.useJoyBtnWin = manager.useHandPlayNumber;
				this.settlementWrapper.tacticianClubId = this.challenge.tacticianClub.id;
				this.settlementWrapper.tacticianAreaId = this.challenge.tacticianClub.areaId;
				// cupMatch is copied from the player club, alongside the club and area ids taken
				// from the challenge.
				this.settlementWrapper.cupMatch = GM.current.playerClub.tacticianCupMatch;
				this.settlementWrapper.detailedResult = JsonMapper.ToJson(manager.GetResultLog());
				// Cached before the request; it remains cached if the server reports an error.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.settlementWrapper);
				this.currentValue = manager.StartCoroutine(this.settlementWrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// A server error ends the routine here, with no delivery and no board.
				if (this.settlementWrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				GM.current.setDelivery<TacticianSettlementWrapper>(this.settlementWrapper);
				GM.current.removeCacheMatchData();
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				LadderTournamentResultBoard ladderTournamentResultBoard = CMM.current.ui.show<LadderTournamentResultBoard>();
				// The board shows the tactician club from the challenge in the TacticianResult
				// mode.
				ladderTournamentResultBoard.loadData(this.challenge.tacticianClub, BattleResultShowType.TacticianResult);
				return false;
			}
			default:
				return false;
			}
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}
	}

	private sealed partial class LeagueMatchDismissRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		/// <summary>
		/// Step selector, as in the other routines: 0, 1 and 2 for the steps, -1 while running or
		/// after the end.
		/// </summary>
		private int state;
		/// <summary>
		/// The Coroutine from sync, then the WaitForSeconds; the non-generic Current in the earlier
		/// partial block returns it too.
		/// </summary>
		private object currentValue;
		/// <summary>
		/// Must be assigned before the first MoveNext; step 0 reads both teams' ballers, statistics
		/// and scores from it.
		/// </summary>
		public CoreGameManager owner;
		/// <summary>
		/// StartSocietyMatchWrapper taken from getDelivery in step 0; it supplies guildMatchCount,
		/// enemyAreaId, the opponent club id and mySinglePoint.
		/// </summary>
		private StartSocietyMatchWrapper startWrapper;
		/// <summary>
		/// FinishSocietyMatchWrapper sent by sync and stored with setDelivery after a successful
		/// submit.
		/// </summary>
		private FinishSocietyMatchWrapper settlementWrapper;

		/// <summary>
		/// The argument picks the starting step; 0 runs the full sequence.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		public LeagueMatchDismissRoutine(int state)
		{
			this.state = state;
		}

		/// <summary>
		/// Nothing to release; disposing does not stop the sync coroutine.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Step 0 first builds a league result log from per-key statistics and per-player cards,
		/// then submits it inside the settlement. The remaining steps match the other routines.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			CoreGameManager manager = this.owner;
			switch (this.state)
			{
			case 0:
			{
				this.state = -1;
				// valuesA and valuesB are filled in the same key order, so index i in both lists
				// refers to the same statistic.
				List<int> valuesA = new List<int>();
				List<int> valuesB = new List<int>();
				// ToArray takes a fixed snapshot of the keys before the loop reads statistics for
				// each one.
				foreach (string key in UniLinq.Enumerable.ToArray<string>(MatchData.NameKeys.Keys))
				{
					float valueA;
					float valueB;
					// The type check is made on teamA only; teamB's value for the same key is read
					// as the same type.
					if (manager.teamA.teamStatisticData.isType<float>(key))
					{
						// Float statistics are scaled by 100 and later cut to an int; for example
						// 0.537 becomes 53.7 and is stored as 53.
						valueA = manager.teamA.teamStatisticData.getValue<float>(key) * 100f;
						valueB = manager.teamB.teamStatisticData.getValue<float>(key) * 100f;
					}
					else
					{
						// Integer statistics are stored unscaled.
						valueA = manager.teamA.teamStatisticData.getValue<int>(key);
						valueB = manager.teamB.teamStatisticData.getValue<int>(key);
					}
					// The cast truncates toward zero instead of rounding.
					valuesA.Add((int)valueA);
					valuesB.Add((int)valueB);
				}
				// Each team gets one card per baller, so an empty ballers array gives an empty
				// card array.
				LeagueResultCard[] leagueResultCardA = new LeagueResultCard[manager.teamA.ballers.Length];
				LeagueResultCard[] leagueResultCardB = new LeagueResultCard[manager.teamB.ballers.Length];
				// Each card copies the player's goal count, name, level and position type from the
				// match.
				for (int j = 0; j < manager.teamA.ballers.Length; j++)
				{
					leagueResultCardA[j] = new LeagueResultCard();
					leagueResultCardA[j].scores = manager.teamA.ballers[j].statisticData.goalCount;
					leagueResultCardA[j].name = manager.teamA.ballers[j].data.name;
					leagueResultCardA[j].level = manager.teamA.ballers[j].data.level;
					leagueResultCardA[j].position = manager.teamA.ballers[j].positionType;
				}
				for (int k = 0; k < manager.teamB.ballers.Length; k++)
				{
					leagueResultCardB[k] = new LeagueResultCard();
					leagueResultCardB[k].scores = manager.teamB.ballers[k].statisticData.goalCount;
					leagueResultCardB[k].name = manager.teamB.ballers[k].data.name;
					leagueResultCardB[k].level = manager.teamB.ballers[k].data.level;
					leagueResultCardB[k].position = manager.teamB.ballers[k].positionType;
				}
				// Score times and formations are read from CoreGameManager.current, while the rest
				// of step 0 reads from owner.
				LeagueResultLog resultLog = new LeagueResultLog
				{
					scoreTimesA = CoreGameManager.listToString(CoreGameManager.current.matchScoreTimeTeamA),
					scoreTimesB = CoreGameManager.listToString(CoreGameManager.current.matchScoreTimeTeamB),
					returnValuesA = JsonMapper.ToJson(valuesA),
					returnValuesB = JsonMapper.ToJson(valuesB),
					formationA = CoreGameManager.current.teamA.data.lineup.formation.name,
					formationB = CoreGameManager.current.teamB.data.lineup.formation.name,
					leagueResultCardA = leagueResultCardA,
					leagueResultCardB = leagueResultCardB
				};
				// The status is reset only after the log is built, just before the settlement is
				// filled in.
				GM.current.submitWrapperType = SubmitWrapperType.UnSubmit;
				// A StartSocietyMatchWrapper must have been stored earlier; its fields are read
				// directly below.
				this.startWrapper = GM.current.getDelivery<StartSocietyMatchWrapper>();
				this.settlementWrapper = new FinishSocietyMatchWrapper();
				this.settlementWrapper.ourGoal = manager.teamA.score;
				this.settlementWrapper.npcGoal = manager.teamB.score;
				this.settlementWrapper.guildMatchResultLog = JsonMapper.ToJson(resultLog);
				this.settlementWrapper.teamAName = GM.current.playerClub.name;
				this.settlementWrapper.teamBName = GM.current.playerClub.opponentClub.matchSocietyClub.name;
				// guildMatchCount, enemyAreaId and the opponent id are copied from the start
				// wrapper, and quitMidWay is sent as 0.
				this.settlementWrapper.guildMatchCount = this.startWrapper.guildMatchCount;
				this.settlementWrapper.quitMidWay = 0;
				this.settlementWrapper.useJoyBtnWin = manager.useHandPlayNumber;
				this.settlementWrapper.enemyAreaId = this.startWrapper.enemyAreaId;
				this.settlementWrapper.enemyClubId = this.startWrapper.opponentClub.id;
				this.settlementWrapper.our = manager.teamA.teamStatisticData;
				this.settlementWrapper.their = manager.teamB.teamStatisticData;
				// Cached before sync; the cache is kept if the submit fails.
				GM.current.saveCacheMatchData(CoreGameManager.currentMatchType, this.settlementWrapper);
				this.currentValue = manager.StartCoroutine(this.settlementWrapper.sync());
				this.state = 1;
				return true;
			}
			case 1:
			{
				this.state = -1;
				// A server error ends the routine with SubmitFail and without a board.
				if (this.settlementWrapper.hasServerError)
				{
					GM.current.submitWrapperType = SubmitWrapperType.SubmitFail;
					return false;
				}
				// Here success is marked before the cache is cleared and before the settlement is
				// stored, and there is no syncToMemory call.
				GM.current.submitWrapperType = SubmitWrapperType.SubmitSuccess;
				GM.current.removeCacheMatchData();
				GM.current.setDelivery<FinishSocietyMatchWrapper>(this.settlementWrapper);
				this.currentValue = new WaitForSeconds(0.4f);
				this.state = 2;
				return true;
			}
			case 2:
			{
				this.state = -1;
				// The guild league board is shown after the 0.4 second delay.
				GuildLeagueResultBoard guildLeagueResultBoard = CMM.current.ui.show<GuildLeagueResultBoard>();
				OpponentSocietyClub opponentClub = GM.current.playerClub.opponentClub;
				// mySinglePoint and enemyAreaId come from the start wrapper read in step 0, not
				// from the server's settlement.
				guildLeagueResultBoard.loadData(opponentClub, this.startWrapper.mySinglePoint, this.startWrapper.enemyAreaId);
				return false;
			}
			default:
				return false;
			}
		}

		/// <summary>
		/// Generic Current returns currentValue, the same value as the non-generic property in the
		/// earlier block.
		/// </summary>
		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.currentValue;
			}
		}

		/// <summary>
		/// Not rewindable; a new routine is needed to submit again.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	}
}
