using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every per-player (SingleAI) and per-team (TeamAI) behaviour. Higher priority, then
/// level, then ratio decides which AI runs first (AIOrderComparer).
/// </summary>
public abstract class AI<T> : MonoBehaviour {
	[HideInInspector]
	public CardSkill skillData;

	public int level;
	public AIType type;

	public AIExecuteState executeState;
	/// <summary>
	/// A skill counts as costing points only when set with a positive cost.
	/// </summary>
	public bool isConsumeGamePoint => skillData != null && skillData.consumePoint > 0;
	public AIPriority priority;
	public float ratio;

	public float lastThinkTime;

	public int colorButton { get; protected set; }

	public bool slowMotion { get; protected set; }

	public bool noBody;

	public bool aiEnabled = true;

	public float LastThinkTimeLimit = .5f;

	protected bool isKickWhenExecute;

	public abstract bool isTargetBusy(T t);

	public abstract bool tick(T target);

	protected virtual bool ready(T target) {
		// Only an enabled AI that is waiting (new, or back from a finished run), with a free target, may
		// start.
		return aiEnabled && executeState == AIExecuteState.NotSet && !isTargetBusy(target);
	}

	protected abstract bool think(T target);

	public bool pThink(T currentBaller) {
		return this.think(currentBaller);
	}

	protected abstract IEnumerator execute(T target);

	protected abstract void onAnimationExecuting(T target);

	protected abstract void passiveSkill(T target, string className);

	protected abstract void onBeforeRealExecute(T target, T next);

	protected void onBeforeRealExecute(T target) {
		onBeforeRealExecute(target, default(T));
	}

	protected abstract void onAfterRealExecute(T target);

	public virtual void executeWithoutBody(T target) {
	}

	public override string ToString() {
		return $"[{GetType().ToString()}: level={level}, priority={priority}, ratio={ratio}]";
	}
}
