/*
 * Plays the referee's goal signal while the state is Goal or Celebrate. execute sends the referee
 * 30 units back against the scoring team's attackForward and turns it toward the origin. It drives
 * the animator float to 0.2 for param.hitTime, then to its end value. Each frame it then steers
 * toward the origin until KickOff, or ends early if a foul starts.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 裁判进球动画
/// </summary>
public class RefereeGoalAI : SingleMatchNoramlAI
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public RefereeGoalAI ()
	{
		this.priority = AIPriority.Medium;
		this.level = 4;
		//相应的动画参数
		this.param = AnimatorParam.RefereeFoul;
	}

	/// <summary>
	/// 是否可执行
	/// </summary>
	/// <returns>The ready.</returns>
	/// <param name="currentBaller">Current baller.</param>
	protected override bool ready (Baller currentBaller)
	{
		return baseReady(currentBaller) && (CoreGameManager.current.matchState == MatchState.Goal || CoreGameManager.current.matchState == MatchState.Celebrate);
	}

	/// <summary>
	/// 真正执行的逻辑
	/// </summary>
	/// <param name="currentBaller">Current baller.</param>
	protected override IEnumerator execute (Baller currentBaller)
	{
		//离球门区一定的距离
		Vector3 targetPos = currentBaller.transform.position - CoreGameManager.current.lastGoalTeam.attackForward * 30;
		currentBaller.ForwardTo(targetPos,9,targetPos);
		//调用共有动作
		onBeforeRealExecute(currentBaller);
		currentBaller.TurnToAtOnce(Vector3.zero);
		//停止一切移动
		currentBaller.ForwardTo(new Vector3(-999,-999,-999),0,Vector3.zero);
		//关联动画
		currentBaller.animator.SetFloat(param.paramName,0.2f);
		yield return new WaitForSeconds(param.hitTime);
		currentBaller.animator.SetFloat(param.paramName , param.endParamValue);
		// The loop ends on KickOff, or on Fouls through stopThisAi, which is empty here.
		while(CoreGameManager.current.matchState != MatchState.KickOff) {
			if (CoreGameManager.current.matchState == MatchState.Fouls) {
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(Vector3.zero,0.5f,Vector3.zero);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// 停止动画之前需要执行的动作
	/// </summary>
	/// <param name="currentBaller">Current baller.</param>
	protected override void stopThisAi (Baller currentBaller)
	{
	}
}
