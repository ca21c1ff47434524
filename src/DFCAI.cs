/*
 * Lays out the common form of a per-player AI behaviour. DFCAIColorButton pairs five button roles
 * with slots in a colour array. DFCAI<T> is a Unity component whose subclasses decide when to run
 * through ready and think, and what to do through an execute coroutine plus before and after
 * hooks. The base holds skill data, level, priority, ratio and execution state for callers and
 * subclasses.
 */
using System.Collections;
using UnityEngine;

public static class DFCAIColorButton {
	public const int Defense = 0;
	public const int Pass = 1;
	public const int Shoot = 2;
	public const int Skill = 3;
	public const int Selected = 4;
	/// <summary>
	/// Indexed by the constants above, so Colors[Selected] is white; the array order must stay in
	/// step with those values.
	/// </summary>
	public static readonly Color[] Colors = { Color.blue, Color.green, new Color(1, .2f, 0), new Color(.5f, 0, 1), Color.white };
}

public abstract class DFCAI<T> : MonoBehaviour {
	[HideInInspector]
	public PRIVORACardSkill skillData;
	[HideInInspector]
	public PRIVORACardSkill bookSkillData;
	[HideInInspector]
	public PRIVORACardSkill teamSkillData;

	public int level;
	public DFCAIType type;

	public DFCAIExecuteState executeState;
	/// <summary>
	/// True only when skill data exists and its consumePoint is above zero; null skillData reads as
	/// false.
	/// </summary>
	public bool isConsumeGamePoint => skillData != null && skillData.consumePoint > 0;
	public bool isBookConsumeGamePoint => bookSkillData != null && bookSkillData.consumePoint > 0;
	public DFCAIPriority priority;
	public float ratio;

	public float lastThinkTime;
	public float lastExecuteTime;

	public int colorButton { get; protected set; }

	public bool slowMotion { get; protected set; }

	public bool noBody;

	public bool aiEnabled = true;

	public float LastThinkTimeLimit = .5f;

	protected bool isKickWhenExecute;

	public abstract bool isTargetBusy(T t);


	public abstract bool tick(T target);

	protected virtual bool ready(T target) {
		// Only a waiting, enabled AI with a free target may start, which prevents overlapping
		// runs.
		return aiEnabled && executeState == DFCAIExecuteState.Waiting && !isTargetBusy(target);
	}

	protected abstract bool think(T target);

	public bool pThink(T currentBaller) {
		// Lets outside callers reach the protected think.
		return this.think(currentBaller);
	}

	protected abstract IEnumerator execute(T target);

	protected abstract void onAnimationExecuting(T target);

	protected abstract void passiveSkill(T target, string className);

	protected abstract void onBeforeRealExecute(T target, T next);

	protected void onBeforeRealExecute(T target) {
		// The single-target form passes default(T) as next, which is null for reference types.
		onBeforeRealExecute(target, default(T));
	}

	protected abstract void onAfterRealExecute(T target);

	public virtual void executeWithoutBody(T target) {
		
	}
	
	public override string ToString() {
		return $"[{GetType().ToString()}: level={level}, priority={priority}, ratio={ratio}]";
	}
}
