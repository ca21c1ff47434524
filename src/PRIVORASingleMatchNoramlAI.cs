using UnityEngine;
/// <summary>
/// Single AIs that run only in normal play or in the three listed training modes.
/// </summary>
public abstract class PRIVORASingleMatchNoramlAI : PRIVORASingleAI
{
	/// <summary>
	/// 启动.
	/// </summary>
	/// <returns><c>true</c>, if was ready, <c>false</c> otherwise.</returns>
	/// <param name="currentBaller">Current baller.</param>
	protected override bool ready(PRIVORABaller currentBaller) {
		// These training modes skip the normal-play check and rely on the base readiness alone.
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
			|| PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter 
			|| PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall) {
			return (base.ready (currentBaller));
		}
		return (base.ready(currentBaller) && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal);
	} // protected override bool ready(PRIVORABaller currentBaller) {

	/// <summary>
	/// 父类启动.
	/// </summary>
	/// <returns><c>true</c>, if was readied, <c>false</c> otherwise.</returns>
	/// <param name="currentBaller">Current baller.</param>
	protected bool baseReady(PRIVORABaller currentBaller) {
		// Lets subclasses bypass the match-state check and ask the base class directly.
		return (base.ready(currentBaller));
	}

    /// <summary>
    /// A squared distance, 0.49 = 0.7 squared, so it compares against sqrMagnitude without a square
    /// root.
    /// </summary>
    protected float sqrDitanceOfExecutingAnimation = 0.49f;

	//是否比赛进入正常流程
	protected bool isMatchNormal() {
		// Must list the same training modes as ready, or the two checks will disagree.
		if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter 
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall) {
			return true;
		}
		return (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal);
	}
} // public abstract class PRIVORASingleMatchNoramlAI : PRIVORASingleAI {
