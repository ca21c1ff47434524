/*
 * Implements a small frame-driven animation system for Unity transforms. Each action is bound to a
 * Transform by startWithTarget, which registers it with CCActionManager.sharedActionManager and
 * clears readyForDeleting. The action sets that flag again through onEnd when it finishes. Timed
 * actions turn accumulated frame time into a 0-to-1 progress value and pass it to step, which
 * writes position, size, rotation or visibility from values captured at start. Instant actions do
 * their work in one step call and end at once. Composite actions (sequence, repeat,
 * repeat-forever, spawn) start their child actions themselves and watch each child's
 * readyForDeleting flag to decide when to start the next child or finish.
 */
using UnityEngine;

public delegate void CCVoidFunc();
public abstract class CCAction
{
    protected Transform originalTransform_;
    public Transform originalTransform
    {
        get { return originalTransform_; }
    }

    public int tag;

    /// <summary>
    /// Cleared by startWithTarget and set only by onEnd; composite actions poll it to learn that a
    /// child has finished.
    /// </summary>
    private bool readyForDeleting_;
    public bool readyForDeleting
    {
        get{ return readyForDeleting_; }
    }

	protected CCAction()
    {

    }

    /// <summary>
    /// The base behaviour passes raw frame time straight to step; instant actions rely on this,
    /// while interval actions replace it with normalized progress.
    /// </summary>
    protected internal virtual void update(float deltaTime)
    {
        step(deltaTime);
    }

    protected virtual void onEnd()
    {
        readyForDeleting_ = true;
    }

    /// <summary>
    /// Stores the target, marks the action live again so a finished action can be restarted, and
    /// registers it with the shared manager; subclasses that read the target's current state do so
    /// before calling this.
    /// </summary>
    protected internal virtual void startWithTarget(Transform trans)
    {
        originalTransform_ = trans;
        readyForDeleting_ = false;
        CCActionManager.sharedActionManager.AddAction(this);
    }

    /// <summary>
    /// The meaning of delta depends on the caller: frame time for instant actions, and 0-to-1
    /// progress for interval actions and for children of CCSpawn.
    /// </summary>
    protected internal abstract void step(float delta);

}

public abstract class CCFiniteTimeAction : CCAction
{
    protected float duration_;
    public float duration
    {
        get{ return duration_; }
    }

	protected CCFiniteTimeAction():base()
    {
    }
}

/// <summary>
/// Derived actions leave duration_ at 0, so they add nothing to a CCSequence's summed duration.
/// </summary>
public abstract class CCActionInstant : CCFiniteTimeAction
{
    protected CCActionInstant() : base()
    {
    }

}

public class CCCallFunc : CCActionInstant
{

    CCVoidFunc func_;
    public CCCallFunc(CCVoidFunc func) : base()
    {
        func_ = func;
    }

    /// <summary>
    /// Runs the callback and ends in the same call, so the callback fires once per start.
    /// </summary>
    protected internal override void step(float delta)
    {
        func_();
        onEnd();
    }
}

public class CCShow : CCActionInstant
{
    protected bool value_;
    public CCShow():base()
    {
        value_ = true;
    }
    protected internal override void step(float delta)
    {

        originalTransform.setTransformVisible(value_);
        onEnd();
    }
}

public class CCHide : CCShow
{
    /// <summary>
    /// The base constructor sets value_ to true first; overriding it here reuses CCShow.step to
    /// hide the target.
    /// </summary>
    public CCHide() : base()
    {
        value_ = false;
    }

}

public abstract class CCActionInterval : CCFiniteTimeAction
{
    protected float elapsed_;
    protected bool isDone { get { return elapsed_ >= duration_; } }

    protected CCActionInterval() : base()
    {
    }

    /// <summary>
    /// Accumulates time and clamps elapsed/duration into [0,1]. For duration 2 and elapsed 0.5,
    /// step receives 0.25; once elapsed reaches 2 it receives exactly 1, and onEnd runs in the same
    /// update, so the final state is written before the flag is set.
    /// </summary>
    protected internal override void update(float deltaTime)
    {
        elapsed_ += deltaTime;
        var timeRate = Mathf.Max(0, Mathf.Min(elapsed_ / duration_, 1));

        step(timeRate);


        if (timeRate >= 1)
        {
            onEnd();
        }
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // Resetting elapsed_ lets a finished action be started again by a repeat or a sequence.
        elapsed_ = 0;
        base.startWithTarget(trans);
    }
}

public class CCRepeatForever : CCAction
{
    CCFiniteTimeAction innerAction_;
    public CCRepeatForever(CCFiniteTimeAction innerAct) : base()
    {
        innerAction_ = innerAct;
    }
    protected internal override void startWithTarget(Transform trans)
    {
        base.startWithTarget(trans);
        innerAction_.startWithTarget(trans);
    }

    /// <summary>
    /// Never calls onEnd, so this action keeps running; each time the inner action reports
    /// finished, it is started again on the same target.
    /// </summary>
    protected internal override void step(float delta)
    {
        //if not started
        if(innerAction_.readyForDeleting){
            innerAction_.startWithTarget(originalTransform_);
        }
    }
}

public class CCRepeat : CCActionInterval
{
    private int times_;
    private int indexer_;
    private CCFiniteTimeAction innerAction_;
    public CCRepeat(CCFiniteTimeAction innerAct, int times) : base()
    {
        innerAction_ = innerAct;
        times_ = times;
        // Reported to enclosing sequences or spawns; for example, a 0.5 s inner action repeated 4
        // times reports 2 s.
        duration_ = innerAct.duration * times;
        
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // Starts at 1 because the first run begins here. times of 1 or less end once the first
        // run is done.
        indexer_ = 1;
        base.startWithTarget(trans);
        innerAction_.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        //do nothing do nothing is important.
    }

    /// <summary>
    /// Replaces the timed update, so completion comes from counting runs. With times 3, run 1
    /// starts in startWithTarget, and the next two restarts raise indexer_ to 2 and 3. When the
    /// third run has finished, indexer_ &gt;= times_ ends the repeat.
    /// </summary>
    protected internal override void update(float deltaTime)
    {
        if (indexer_ >= times_ && innerAction_.readyForDeleting)
        {
            onEnd();
            return;
        }
        //if not started
        if (innerAction_.readyForDeleting)
        {
            indexer_++;
            innerAction_.startWithTarget(originalTransform_);
        }
    }
}

public class CCSequence : CCActionInterval
{
    CCFiniteTimeAction[] actions_;
    int currentIndex_;
    CCAction currentAction;
    /// <summary>
    /// Duration is the sum of the children; for example, 1 s, 0.5 s and a trailing CCCallFunc give
    /// 1.5 s.
    /// </summary>
    public CCSequence(params CCFiniteTimeAction[] actions) : base()
    {
        actions_ = actions;
        foreach(var act in actions_){
            duration_ += act.duration;
        }
    }

    protected internal override void startWithTarget(Transform trans)
    {
        currentIndex_ = 0;
        base.startWithTarget(trans);

        riseActions();
    }

    /// <summary>
    /// Starts the child at currentIndex_ and moves the index past it, so currentIndex_ counts the
    /// children already started.
    /// </summary>
    void riseActions(){
        currentAction = actions_[currentIndex_++];
        currentAction.startWithTarget(originalTransform_);
    }

    protected internal override void step(float delta)
    {
        //do nothing. this is critical.
    }

    /// <summary>
    /// Does not call the base update, so elapsed_ is never advanced. The sequence moves on only
    /// when the running child has set readyForDeleting, and it ends after the last child finishes.
    /// </summary>
    protected internal override void update(float deltaTime)
    {
        if (currentAction.readyForDeleting)
        {
            if (currentIndex_ < actions_.Length)
            {
                riseActions();
            }else{
                onEnd();
            }
        }
    }
}

public class CCSpawn : CCActionInterval
{
    CCFiniteTimeAction[] actions_;
    public CCSpawn(params CCFiniteTimeAction[] actions) : base()
    {
        actions_ = actions;
        foreach(var act in actions_){
            // Duration is that of the longest child; for example, children of 1 s and 3 s give 3
            // s.
            if (act.duration > duration_)
            {
                duration_ = act.duration;
            }
        }
    }

    protected internal override void startWithTarget(Transform trans)
    {
        base.startWithTarget(trans);
        // Each child is started and then removed from the manager at once, so it is driven only
        // through this action's step and receives the spawn's progress rather than its own.
        for (int i = 0; i < actions_.Length; i++)
        {
            actions_[i].startWithTarget(trans);
            CCActionManager.sharedActionManager.RemoveAction(actions_[i]);
        }
    }

    protected internal override void step(float delta)
    {
        for (int i = 0; i < actions_.Length; i++)
        {
            // Children that have already ended are skipped; instant children end on their first
            // step.
            if (!actions_[i].readyForDeleting)
            {
                actions_[i].step(delta);
            }
        }
    }
}

public class CCDelayTime : CCActionInterval
{
    public CCDelayTime(float duration) : base()
    {
        duration_ = duration;
    }

    protected internal override void step(float delta)
    {
    }
}

public class CCBlink : CCActionInterval
{
    private int indexer_;
    private float singleTime_;
    private bool visible_ = true;

    //blink 1 time per 2/blinkCount time. e.g. blinkCount = 1, when running blink only once.
    public CCBlink(int blinkCount, float duration) : base()
    {
        if(blinkCount < 1){
            throw new UnityException("CCBlink::CCBlink blink count must > 0!");
        }
        duration_ = duration;
        singleTime_ = 1.0f / (blinkCount * 2.0f);
    }

    protected internal override void step(float delta)
    {
        // Compares the next threshold with progress, not seconds; at most one toggle happens per
        // call, and indexer_ names the next threshold to reach.
        if (indexer_ * singleTime_ <= delta)
        {
            visible_ = !visible_;
            originalTransform.setTransformVisible(visible_);
            indexer_++;
        }
    }

    protected internal override void startWithTarget(Transform trans)
    {
        visible_ = true;
        indexer_ = 1;
        base.startWithTarget(trans);

        originalTransform.setTransformVisible(visible_);
    }

    /// <summary>
    /// Leaves the target visible whatever the toggle count was when it finished.
    /// </summary>
    protected override void onEnd()
    {
        base.onEnd();
        originalTransform.setTransformVisible(true);
    }
}


public class CCMoveBy : CCActionInterval
{
    protected Vector3 deltaVector_;
    protected Vector3 originPosition_;

    public CCMoveBy(Vector3 deltaVec, float duration) : base()
    {
        deltaVector_ = deltaVec;
        duration_ = duration;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // The origin is captured before registration, and step interpolates from it; for example,
        // origin (0,0,0) and delta (10,0,0) at progress 0.3 give (3,0,0).
        originPosition_ = trans.localPosition;
        base.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        originalTransform_.localPosition = originPosition_ + deltaVector_ * delta;
    }
}

/// <summary>
/// Change size By AnchorPoint!
/// </summary>
public partial class CCResizeByAP : CCActionInterval
{
    protected Vector2 deltaVector_;
    protected Vector2 originSizeDelta_;
    protected RectTransform rectTrans_;
    public CCResizeByAP(Vector2 deltaVec, float duration) : base()
    {
        deltaVector_ = deltaVec;
        duration_ = duration;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // Requires a RectTransform; sizeDelta grows linearly from its start value, so a start of
        // (100,50) with delta (40,0) gives (120,50) at progress 0.5.
        rectTrans_ = trans as RectTransform;
        originSizeDelta_ = rectTrans_.sizeDelta;
        base.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        rectTrans_.sizeDelta = originSizeDelta_ + deltaVector_ * delta;
    }
}

/// <summary>
/// Change size to fit by AnchorPoint;
/// </summary>
public class CCResizeToAP : CCResizeByAP
{
    protected Vector3 targetSizeDelta_;
    public CCResizeToAP(Vector2 targetSizeDelta, float duration) : base(targetSizeDelta, duration)
    {
        targetSizeDelta_ = targetSizeDelta;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // The delta is recomputed at each start as target minus current size, before the base
        // captures the origin. For example, target (200,100) from (150,100) gives (50,0), which
        // ends exactly at the target.
        deltaVector_ = (Vector2)(targetSizeDelta_ - (Vector3)(trans as RectTransform).sizeDelta);
        base.startWithTarget(trans);
    }
}

public class CCMoveByAP : CCActionInterval
{
    protected Vector3 deltaVector_;
    protected Vector3 originPosition_;
    protected RectTransform rectTrans_;

    public CCMoveByAP(Vector3 deltaVec, float duration) : base()
    {
        deltaVector_ = deltaVec;
        duration_ = duration;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        rectTrans_ = trans as RectTransform;
        originPosition_ = rectTrans_.anchoredPosition;
        base.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        rectTrans_.anchoredPosition = originPosition_ + deltaVector_ * delta;
    }
}

public class CCMoveToAP : CCMoveByAP
{
    protected Vector3 targetPostion_;

    public CCMoveToAP(Vector3 targetPostion, float duration) : base(targetPostion, duration)
    {
        targetPostion_ = targetPostion;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        // The same scheme as the resize-to action: the delta is recomputed as target minus the
        // current anchored position before the base records that position as the origin.
        deltaVector_ = targetPostion_ - (Vector3)(trans as RectTransform).anchoredPosition;
        base.startWithTarget(trans);
    }
}

public class CCBezierToAP : CCActionInterval
{
    protected CCBezier bezier_;
    protected RectTransform rectTrans_;
    public CCBezierToAP(CCBezier bezier, float duration) : base()
    {
        bezier_ = bezier;
        duration_ = duration;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        rectTrans_ = trans as RectTransform;
        // The curve's start point is replaced with the current anchored position on each start, so
        // the path begins where the element is; getPoint is then sampled with progress.
        bezier_.p0 = rectTrans_.anchoredPosition;
        base.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        rectTrans_.anchoredPosition = bezier_.getPoint(delta);
    }
}

public class CCRotateBy : CCActionInterval
{
    protected Vector3 deltaAngles_;
    protected Vector3 originAngles_;
    public CCRotateBy(Vector3 delta, float duration) : base()
    {
        deltaAngles_ = delta;
        duration_ = duration;
    }

    public CCRotateBy(float zAngle, float duration) : base()
    {
        deltaAngles_ = new Vector3(0, 0, zAngle);
        duration_ = duration;
    }

    protected internal override void startWithTarget(Transform trans)
    {
        originAngles_ = trans.localEulerAngles;
        base.startWithTarget(trans);
    }

    protected internal override void step(float delta)
    {
        // Angles are interpolated as Euler values and converted on each step, so a z delta of 360
        // turns a full circle; for example, origin z 10 with delta 90 gives 55 at progress 0.5.
        originalTransform_.localRotation = Quaternion.Euler(originAngles_ + deltaAngles_ * delta);
    }
}
