/*
 * Animates a Unity Transform and its UI or renderer components over an interval: position,
 * rotation, Bézier paths, scale, opacity and color, plus easing wrappers that reshape another
 * action's timing. Each action first gets startWithTarget, which reads the starting state from the
 * transform and stores deltas or endpoints in fields. Later step calls pass a delta argument, a
 * progress value that the formulas here treat as 0 at the start and 1 at the end. The move, rotate
 * and scale "To" classes turn an absolute target into the delta their relative base class
 * interpolates. Easing classes start an inner action themselves, take it out of the shared action
 * manager and pass it a remapped progress value, so the inner action is driven only through its
 * wrapper.
 */
using UnityEngine;

///==========================MOVEMENT 相关的一些action封装===============

public class CCMoveTo : CCMoveBy
{
	/// <summary>
	/// 目标位置.
	/// </summary>
	protected Vector3 targetPostion_;
	/// <summary>
	/// The target also reaches the base constructor, but deltaVector_ is recomputed from the live
	/// position in startWithTarget.
	/// </summary>
	public CCMoveTo(Vector3 targetPostion, float duration)
		: base(targetPostion, duration)
	{
		targetPostion_ = targetPostion;
	}
	/// <summary>
	/// The delta is measured from the local position at start, so a target (5,0,0) reached from
	/// (2,0,0) gives (3,0,0). The relative movement inherited from CCMoveBy then ends on the target
	/// wherever the object began.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		deltaVector_ = targetPostion_ - trans.localPosition;
		
		base.startWithTarget( trans);
	}
}

public class CCRotateTo : CCRotateBy
{
	protected Vector3 targetRotation_;
	public CCRotateTo(Vector3 targetRotation, float duration)
		: base(targetRotation, duration)
	{
		targetRotation_ = targetRotation;
	}
	
	/// <summary>
	/// This form rotates only around z; the x and y targets are 0.
	/// </summary>
	public CCRotateTo(float targetZAngle, float duration)
		: base(targetZAngle, duration)
	{
		targetRotation_ = new Vector3(0, 0, targetZAngle);;
	}
	
	/// <summary>
	/// Example: a target z of 90 from a current z of 30 gives a delta of 60 degrees for the
	/// inherited relative rotation.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		deltaAngles_ = targetRotation_ - trans.localEulerAngles;
		
		base.startWithTarget(trans);
	}
}

public class CCBezierBy : CCActionInterval 
{
	/// <summary>
	/// 2阶贝塞尔线.
	/// </summary>
	protected CCBezier bezier_;
	/// <summary>
	/// 目标贝塞尔线.
	/// </summary>
	protected CCBezier targetBezier_ = default(CCBezier);
	
	public CCBezierBy(CCBezier bezier, float duration)
	{
		bezier_ = bezier;
		duration_ = duration;
	}
	/// <summary>
	/// Converts the relative curve into absolute local coordinates. p0 becomes the current position
	/// and p1..p3 are shifted by it, so a curve given as offsets is followed from wherever the
	/// object stands when the action starts.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{   
		//目标点
		targetBezier_ = new CCBezier(trans.localPosition, bezier_.p1 + trans.localPosition, bezier_.p2 + trans.localPosition, bezier_.p3 + trans.localPosition);
		base.startWithTarget(trans);
	}
	/// <summary>
	/// Writes the curve point for this progress value straight into localPosition of
	/// originalTransform_, which comes from the CCActionInterval base.
	/// </summary>
	protected internal override void step(float delta)
	{
		originalTransform_.localPosition = targetBezier_.getPoint(delta);
	}
}

/// <summary>
/// 移动指定的二阶贝塞尔线.
/// </summary>
public class CCBezierTo : CCActionInterval 
{
	protected CCBezier bezier_;
	public CCBezierTo(CCBezier bezier, float duration)
	{
		bezier_ = bezier;
		duration_ = duration;
	}
	/// <summary>
	/// Only the first control point is tied to the current position; p1..p3 stay absolute, so the
	/// path starts where the object is and ends at the given p3. bezier_ itself is modified, so
	/// each start overwrites p0 again.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{     
		bezier_.p0 = trans.localPosition;
		
		base.startWithTarget(trans);
	}
	protected internal override void step(float delta)
	{
		originalTransform_.localPosition = bezier_.getPoint(delta);
	}
}

///==========================SCALE 相关的一些action封装===============
public class CCScaleBy : CCActionInterval
{
	/// <summary>
	/// 相对变化形象.
	/// </summary>
	protected Vector3 detalScale_;
	/// <summary>
	/// 原始形象大小.
	/// </summary>
	protected Vector3 originalScale_;
	/// <summary>
	/// Uniform form: 0.5 adds 0.5 to every axis at full progress.
	/// </summary>
	public CCScaleBy(float scaleAll, float duration)
		: this(new Vector3(scaleAll, scaleAll, scaleAll), duration)
	{
		
	}
	
	public CCScaleBy(Vector3 scaleDetal, float duration)
	{
		detalScale_ = scaleDetal;
		
		duration_ = duration;
	}
	/// <summary>
	/// The original scale is captured here, and step adds the progress-weighted delta to it.
	/// Starting at (1,1,1) with delta (0.5,0.5,0.5), progress 0.5 gives (1.25,1.25,1.25) and
	/// progress 1 gives (1.5,1.5,1.5).
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		originalScale_ = trans.localScale;
		
		base.startWithTarget(trans);
	}
	
	protected internal override void step(float delta)
	{
		originalTransform_.localScale = originalScale_ + detalScale_ * delta;
	}
}

public class CCScaleTo : CCScaleBy
{
	/// <summary>
	/// 目标大小.
	/// </summary>
	protected Vector3 targetScale_;
	/// <summary>
	/// The target is also passed as the initial detalScale_, which startWithTarget overwrites.
	/// </summary>
	public CCScaleTo(Vector3 targetScale, float duration)
		: base(targetScale, duration)
	{
		targetScale_ = targetScale;
	}
	
	public CCScaleTo(float scaleAll, float duration)
		: base(scaleAll, duration)
	{
		targetScale_ = new Vector3(scaleAll, scaleAll, scaleAll);
	}
	
	protected internal override void startWithTarget(Transform trans)
	{
		// Example: a current scale of 2 and a target of 0.5 give -1.5, so CCScaleBy ends at 2 +
		// (-1.5) = 0.5. Both this line and the base read trans.localScale, so originalScale_ and
		// the delta share one starting point.
		detalScale_ = targetScale_ - trans.localScale;
		
		base.startWithTarget(trans);
	}
	
}
public class CCScaleCurrentTo : CCScaleTo
{
	/// <summary>
	/// Only negative components are rejected; a value above 1 passes the check and enlarges the
	/// object.
	/// </summary>
	public CCScaleCurrentTo(Vector3 targetScale, float duration)
		: base(targetScale, duration)
	{
		if (targetScale.x < 0 || targetScale.y < 0 || targetScale.z < 0)
		{
			throw new UnityException("CCScaleCurrentTo::CCScaleCurrentTo targetScale  must between 0~1!");
		}
	}
	
	public CCScaleCurrentTo(float scaleAll, float duration)
		: base(scaleAll, duration)
	{
		if (scaleAll < 0)
		{
			throw new UnityException("CCScaleCurrentTo::CCScaleCurrentTo scaleAll  must between 0~1!");
		}
	}
	
	/// <summary>
	/// targetScale_ acts as a factor of the current scale. base.startWithTarget must come first,
	/// because CCScaleTo's override writes detalScale_ as an absolute difference and this line
	/// replaces it. With a current scale of 2 and a factor of 0.5: (0.5 - 1) * 2 = -1, so the scale
	/// ends at 2 - 1 = 1, half the start.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		base.startWithTarget(trans);
		
		detalScale_ = new Vector3((targetScale_.x - 1) * trans.localScale.x, (targetScale_.y - 1) * trans.localScale.y, (targetScale_.z - 1) * trans.localScale.z);
	}
}

///==========================FADE 相关的一些action封装===============
/// <summary>
/// 插值变化透明度.
/// </summary>
public class CCFadeTo : CCActionInterval
{
	/// <summary>
	/// 目标透明度.
	/// </summary>
	private float toOpacity_;
	/// <summary>
	/// 原始透明度.
	/// </summary>
	private float fromOpacity_;
	
	private CanvasRenderer renderer_; //3.5adaptor
	private Material[] materials_; //3.5adaptor
	private bool found_;
	public CCFadeTo(float toOpacity, float duration)
	{
		toOpacity_ = toOpacity;
		duration_ = duration;
	}
	/// <summary>
	/// Sources are tried in order: first a CanvasRenderer on the target itself, then the materials
	/// of every Renderer in the target and its children. If neither is found, an exception is
	/// thrown.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		renderer_ = trans.GetComponent<CanvasRenderer>(); //3.5adaptor
		if (renderer_)
		{
			fromOpacity_ = renderer_.GetAlpha(); //3.5adaptor
			found_ = true;
		}
		if (!found_)
		{
			Renderer[] renderers = trans.GetComponentsInChildren<Renderer>();
			if (renderers.Length > 0)
			{
				var list = new System.Collections.Generic.List<Material>();
				for (int i = 0; i < renderers.Length; i++)
				{
					if (renderers[i].materials != null)
					{
						list.AddRange(renderers[i].materials);
					}
				}
				if (list.Count > 0)
				{
					materials_ = list.ToArray();
					// The starting opacity is read from the first material only. Every collected
					// material is then set to the same alpha, so a material that began at another
					// alpha jumps to the shared value on the first step.
					fromOpacity_ = materials_[0].color.a;
					found_ = true;
				}
			}
		}
		if (!found_)
		{
			throw new UnityException("CCFadeTo::startWithTarget can not found CanvasRenderer!!");
		}
		
		base.startWithTarget(trans);
	}
	protected internal override void step(float delta)
	{
		if (!found_)
		{
			return;
		}
		
		// Linear blend: fading from 1 to 0, progress 0.25 gives 0.75.
		float newOpacity = fromOpacity_ + (toOpacity_ - fromOpacity_) * delta;
		if (renderer_)
		{
			renderer_.SetAlpha(newOpacity); //3.5adaptor
		}
		else
		{
			// Only alpha is replaced; each material's r, g and b are written back unchanged.
			for (int i = 0, imax = materials_.Length; i < imax; ++i)
			{
				var col = materials_[i].color;
				materials_[i].color = new Color(col.r,col.g,col.b,newOpacity);
			}
		}
		
	} 
	
} 

public class CCFadeAllTo : CCActionInterval
{
	/// <summary>
	/// 目标透明度.
	/// </summary>
	private float toOpacity_;
	/// <summary>
	/// 原始透明度.
	/// </summary>
	private float fromOpacity_;
	
	private CanvasRenderer[] renderers_; //3.5adaptor
	private bool found_;
	public CCFadeAllTo(float toOpacity, float duration)
	{
		toOpacity_ = toOpacity;
		duration_ = duration;
	}
	/// <summary>
	/// Collects CanvasRenderers in the target and its children. The first one's alpha is the
	/// starting value for all of them, so they fade together from that value.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		renderers_ = trans.GetComponentsInChildren<CanvasRenderer>(); //3.5adaptor
		if (renderers_.Length > 0)
		{
			fromOpacity_ = renderers_[0].GetAlpha(); //3.5adaptor
			found_ = true;
		}
		
		// With no CanvasRenderer, the action ends through onEnd and skips base.startWithTarget
		// instead of throwing as CCFadeTo does. found_ stays false, so step does nothing.
		if (!found_)
		{
			onEnd();
			return;
		}
		
		base.startWithTarget(trans);
	}
	protected internal override void step(float delta)
	{
		if (!found_)
		{
			return;
		}
		
		float newOpacity = fromOpacity_ + (toOpacity_ - fromOpacity_) * delta;
		
		foreach (CanvasRenderer r in renderers_) //3.5adaptor
		{
			r.SetAlpha(newOpacity); //3..5adaptor
		}
	} 
	
} 


public class CCTintTo : CCActionInterval
{
	/// <summary>
	/// 目标颜色.
	/// </summary>
	private Color toColor_;
	/// <summary>
	/// 原始颜色.
	/// </summary>
	private Color fromColor_;
	
	private CanvasRenderer renderer_; //3.5adaptor
	private UnityEngine.UI.Image image_; //3.5adaptor
	private bool found_;
	public CCTintTo(Color toColor, float duration)
	{
		toColor_ = toColor;
		duration_ = duration;
	}
	/// <summary>
	/// Prefers a UI Image on the target and its color, then falls back to the CanvasRenderer color,
	/// and throws if neither exists. Only the target itself is searched, not its children.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		image_ = trans.GetComponent<UnityEngine.UI.Image>(); //3.5adaptor
		if (image_)
		{
			fromColor_ = image_.color; //3.5adaptor
			found_ = true;
		}
		if (!found_)
		{
			renderer_ = trans.GetComponent<CanvasRenderer>(); //3.5adaptor
			if (renderer_)
			{
				fromColor_ = renderer_.GetColor(); //3.5adaptor
				found_ = true;
			}
		}
		if (!found_)
		{
			throw new UnityException("CCTintTo::startWithTarget can not found UIWidget or Renderer!!");
		}
		
		base.startWithTarget(trans);
	}
	protected internal override void step(float delta)
	{
		if (!found_)
		{
			return;
		}
		
		// Blends each channel, alpha included: white (1,1,1,1) to red (1,0,0,1) at progress 0.5
		// gives (1,0.5,0.5,1).
		Color newColor = fromColor_ + (toColor_ - fromColor_) * delta;
		if (image_)
		{
			image_.color = newColor; //3.5adaptor
		}
		else
		{
			renderer_.SetColor(newColor); //3.5adaptor
		}
	} 
	
} 

///==========================动作速度变化相关的一些action封装===============

/// <summary>
/// 动作缓动基类.
/// </summary>
public abstract class CCActionEase : CCActionInterval
{
	protected CCActionInterval innerAction_;
	/// <summary>
	/// The inner action's duration is copied at construction, so the wrapper runs for the inner
	/// action's time.
	/// </summary>
	public CCActionEase(CCActionInterval innerAct)
	{
		innerAction_ = innerAct;
		duration_ = innerAct.duration;
	}
	
	/// <summary>
	/// The wrapper starts first, then starts the inner action on the same transform so that the
	/// inner action captures its own starting state.
	/// </summary>
	protected internal override void startWithTarget(Transform trans)
	{
		base.startWithTarget(trans);
		
		innerAction_.startWithTarget(trans);
		
		//innerAction_ will not use with Directior.ActionManager. so we should remove from manager
		CCActionManager.sharedActionManager.RemoveAction(innerAction_);
	}
	/// <summary>
	/// Plain pass-through; subclasses override this to remap progress before forwarding it.
	/// </summary>
	protected internal override void step(float delta)
	{
		innerAction_.step(delta);
	}
}

/// <summary>
/// 速度缓动基类,给子类进行速度变化提供基础
/// </summary>
public abstract class CCEaseRateAction : CCActionEase
{
	/// <summary>
	/// Used as an exponent by CCEaseIn, CCEaseOut and CCEaseInOut.
	/// </summary>
	protected float rate_;
	public CCEaseRateAction(CCActionInterval innerAct, float rate)
		:base(innerAct)
	{
		rate_ = rate;
	}
}

/// <summary>
/// 速度缓入效果.
/// </summary>
public class CCEaseIn : CCEaseRateAction
{
	public CCEaseIn(CCActionInterval innerAct, float rate)
		: base(innerAct, rate)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Raises progress to rate_: with rate 2, progress 0.5 gives 0.25, so motion starts slowly.
		// For positive rates, 0 and 1 map to themselves.
		innerAction_.step(Mathf.Pow(delta, rate_));
	}
}
/// <summary>
/// 速度缓出效果.
/// </summary>
public class CCEaseOut : CCEaseRateAction
{
	public CCEaseOut(CCActionInterval innerAct, float rate)
		: base(innerAct, rate)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Uses the inverse exponent: with rate 2, progress 0.25 gives 0.5, so motion starts fast
		// and slows.
		innerAction_.step(Mathf.Pow(delta, 1f / rate_));
	}
}

/// <summary>
/// 速度缓入缓出效果.
/// </summary>
public class CCEaseInOut : CCEaseRateAction
{
	public CCEaseInOut(CCActionInterval innerAct, float rate)
		: base(innerAct, rate)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Progress is doubled. The first half is ease-in scaled into 0..0.5 and the second half
		// mirrors it toward 1. With rate 2, 0.25 gives 0.125 and 0.75 gives 0.875, and both halves
		// meet at 0.5.
		delta *= 2;
		if (delta < 1)
		{
			innerAction_.step(0.5f * Mathf.Pow(delta, rate_));
		}
		else
		{
			innerAction_.step(1 - 0.5f * Mathf.Pow(2 - delta, rate_));
		}
	}
}


/// <summary>
/// exp型缓入相关计算.
/// </summary>
public class CCEaseExponentialIn : CCActionEase
{
	public CCEaseExponentialIn(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Zero is special-cased; otherwise operator precedence gives 2^(10(delta-1)) minus 0.001.
		// Progress 0.5 gives 0.03125 - 0.001 = 0.03025, and progress 1 gives 0.999.
		innerAction_.step(delta == 0 ? 0 : Mathf.Pow(2, 10 * (delta / 1 - 1)) - 1 * 0.001f);
	}
}

/// <summary>
/// exp型缓出相关计算.
/// </summary>
public class CCEaseExponentialOut : CCActionEase
{
	public CCEaseExponentialOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// One is special-cased; otherwise the result is 1 - 2^(-10·delta). Progress 0 gives 0 and
		// progress 0.5 gives 0.96875.
		innerAction_.step(delta == 1 ? 1 : (-Mathf.Pow(2, -10 * delta / 1) + 1));
	}
}

/// <summary>
/// exp型缓入缓出相关计算.
/// </summary>
public class CCEaseExponentialInOut : CCActionEase
{
	public CCEaseExponentialInOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Dividing by 0.5 doubles progress. The first half uses 0.5·2^(10(d-1)) and the second
		// uses 0.5·(2 - 2^(-10(d-1))). Progress 0.5 gives 0.5; neither end is special-cased, so 0
		// gives about 0.00049 and 1 gives about 0.99951.
		delta /= 0.5f;
		if (delta < 1)
		{
			delta = 0.5f * Mathf.Pow(2, 10 * (delta - 1));
		}
		else
		{
			delta = 0.5f * (-Mathf.Pow(2, -10 * (delta - 1)) + 2);
		}
		
		innerAction_.step(delta);
	}
}

/// <summary>
/// sin型缓入相关计算.
/// </summary>
public class CCEaseSineIn : CCActionEase
{
	public CCEaseSineIn(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Computes 1 - cos(delta·π/2): progress 0.5 gives about 0.293.
		innerAction_.step(-1 * Mathf.Cos(delta * Mathf.PI * 0.5f) + 1);
	}
}

/// <summary>
/// sin型缓出相关计算.
/// </summary>
public class CCEaseSineOut : CCActionEase
{
	public CCEaseSineOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Computes sin(delta·π/2): progress 0.5 gives about 0.707.
		innerAction_.step(Mathf.Sin(delta * Mathf.PI * 0.5f));
	}
}

/// <summary>
/// sin型缓入缓出相关计算.
/// </summary>
public class CCEaseSineInOut : CCActionEase
{
	public CCEaseSineInOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Computes (1 - cos(π·delta))/2: progress 0.25 gives about 0.146, and 0.5 gives 0.5.
		innerAction_.step(-0.5f * (Mathf.Cos(Mathf.PI * delta) - 1));
	}
	
}

/// <summary>
/// 弹性动作缓动基类.
/// </summary>
public abstract class CCEaseElastic : CCActionEase
{
	protected float period_;
	/// <summary>
	/// The default period is 0.3. A smaller period gives more oscillations, since the sine argument
	/// is scaled by 2π/period_.
	/// </summary>
	public CCEaseElastic(CCActionInterval innerAct)
		: this(innerAct, 0.3f)
	{
		
	}
	public CCEaseElastic(CCActionInterval innerAct, float period)
		: base(innerAct)
	{
		period_ = period;
	}
}

/// <summary>
/// 弹性缓入.
/// </summary>
public class CCEaseElasticIn : CCEaseElastic
{
	public CCEaseElasticIn(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	public CCEaseElasticIn(CCActionInterval innerAct, float period)
		: base(innerAct, period)
	{
		
	}
	
	/// <summary>
	/// Endpoints pass unchanged. In between, the value oscillates with an amplitude 2^(10(delta-1))
	/// that grows toward the end, and it can go below 0. With period 0.3 at progress 0.9: shifted
	/// delta = -0.1, s = 0.075, and 0.5·sin(-0.175·2π/0.3) = 0.5·0.5, so the inner action gets
	/// -0.25.
	/// </summary>
	protected internal override void step(float delta)
	{
		float newT = 0;
		if (delta == 0 || delta == 1)
		{
			newT = delta;
		}
		else
		{
			float s = period_ / 4;
			delta = delta - 1;
			
			newT = -Mathf.Pow(2, 10 * delta) * Mathf.Sin((delta - s) * Mathf.PI * 2 / period_);
		}
		
		innerAction_.step(newT);
	}
}

/// <summary>
/// 弹性缓出.
/// </summary>
public class CCEaseElasticOut : CCEaseElastic
{
	public CCEaseElasticOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	
	public CCEaseElasticOut(CCActionInterval innerAct, float period)
		: base(innerAct, period)
	{
		
	}
	
	/// <summary>
	/// Mirror of the in-curve: the amplitude 2^(-10·delta) decays and the value overshoots 1. With
	/// period 0.3 at progress 0.1: 0.5·sin(0.025·2π/0.3) + 1 = 0.5·0.5 + 1 = 1.25.
	/// </summary>
	protected internal override void step(float delta)
	{
		float newT = 0;
		if (delta == 0 || delta == 1)
		{
			newT = delta;
		}
		else
		{
			float s = period_ / 4;
			newT = Mathf.Pow(2, -10 * delta) * Mathf.Sin((delta - s) * Mathf.PI * 2 / period_) + 1;
		}
		
		innerAction_.step(newT);
	}
	
}

/// <summary>
/// 弹性缓入缓出.
/// </summary>
public class CCEaseElasticInOut : CCEaseElastic
{
	public CCEaseElasticInOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	public CCEaseElasticInOut(CCActionInterval innerAct, float period)
		: base(innerAct, period)
	{
		
	}
	/// <summary>
	/// Progress is doubled and shifted into -1..1. The negative half is the elastic-in curve
	/// halved; the positive half is the elastic-out curve halved and lifted to end at 1.
	/// </summary>
	protected internal override void step(float delta)
	{
		float newT = 0;
		if (delta == 0 || delta == 1)
		{
			newT = delta;
		}
		else
		{
			delta = delta * 2;
			// A zero period would make the 2π/period_ factor infinite, so it is replaced by 0.45
			// and stored in period_, which later steps keep. The one-argument constructor supplies
			// 0.3, so this applies only when 0 is passed explicitly.
			if (period_ == 0)
			{
				period_ = 0.3f * 1.5f;
			}
			
			float s = period_ / 4;
			
			delta = delta - 1;
			if (delta < 0)
			{
				newT = -0.5f * Mathf.Pow(2, 10 * delta) * Mathf.Sin((delta - s) * Mathf.PI * 2 / period_);
			}
			else
			{
				newT = Mathf.Pow(2, -10 * delta) * Mathf.Sin((delta - s) * Mathf.PI * 2 / period_) * 0.5f + 1;
			}
		}
		
		innerAction_.step(newT);
	}
	
}

/// <summary>
/// 弹跳动作缓动基类.
/// </summary>
public abstract class CCEaseBounce : CCActionEase
{
	public CCEaseBounce(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	/// <summary>
	/// Four parabolas share the factor 7.5625 and split at 4/11, 8/11 and 10/11. Each piece reaches
	/// 1 at its boundaries and dips to 0.75, 0.9375 and 0.984375 at 6/11, 9/11 and 21/22, giving
	/// bounces of shrinking height. For example, t 0.2 gives 0.3025, t 4/11 gives 1 and t 1 gives
	/// 1.
	/// </summary>
	protected float bounceTime(float t)
	{
		if (t < 0.3636363637f /* 4/11 */)
		{
			return 7.5625f * t * t;
		}
		else if (t < 0.727272727f /* 8/11 */)
		{
			t -= 0.5454545454f /* 6/11 */;
			return 7.5625f * t * t + 0.75f;
		}
		else if (t < 0.9090909091f /* 10/11 */)
		{
			t -= 0.8181818182f /* 9/11 */;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 0.9545454544f /* 21/22 */;
		return 7.5625f * t * t + 0.984375f;
	}
	
}

/// <summary>
/// 弹跳缓入.
/// </summary>
public class CCEaseBounceIn : CCEaseBounce
{
	public CCEaseBounceIn(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// Time-reversed bounce, so the bounces happen near the start: progress 0 gives 1 -
		// bounceTime(1) = 0, and progress 1 gives 1.
		float newT = 1 - bounceTime(1 - delta);
		innerAction_.step(newT);
	}
	
}

/// <summary>
/// 弹跳缓出.
/// </summary>
public class CCEaseBounceOut : CCEaseBounce
{
	public CCEaseBounceOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	protected internal override void step(float delta)
	{
		// The bounces fall at the end of the inner action's progress.
		innerAction_.step(bounceTime(delta));
	}
}

/// <summary>
/// 弹跳缓入缓出.
/// </summary>
public class CCEaseBounceInOut : CCEaseBounce
{
	public CCEaseBounceInOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	
	protected internal override void step(float delta)
	{
		float newT = 0;
		// The first half is bounce-in compressed into 0..0.5 and the second half is bounce-out in
		// 0.5..1. Progress 0.5 takes the second branch and gives bounceTime(0)·0.5 + 0.5 = 0.5.
		if (delta < 0.5f)
		{
			delta *= 2;
			newT = (1 - bounceTime(1 - delta)) * 0.5f;
		}
		else
		{
			newT = bounceTime(delta * 2 - 1) * 0.5f + 0.5f;
		}
		
		innerAction_.step(newT);
	}
	
}

/// <summary>
/// 退回缓入.
/// </summary>
public class CCEaseBackIn : CCActionEase
{
	/// <summary>
	/// Sets how far the curve dips back before moving forward; CCEaseBackInOut raises it in its own
	/// constructor.
	/// </summary>
	protected float overshoot;
	public CCEaseBackIn(CCActionInterval innerAct)
		: base(innerAct)
	{
		overshoot = 1.70158f;
	}
	
	protected internal override void step(float delta)
	{
		// With o = 1.70158, progress 0.5 gives 0.25·(1.35079 - 1.70158), about -0.0877, so the
		// inner action first moves backwards. Progress 1 gives exactly 1.
		innerAction_.step(delta * delta * ((overshoot + 1) * delta - overshoot));
	}
	
}

/// <summary>
/// 退回缓出.
/// </summary>
public class CCEaseBackOut : CCEaseBackIn
{
	public CCEaseBackOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		
	}
	
	protected internal override void step(float delta)
	{
		// Shifting by -1 mirrors the in-curve, using the inherited overshoot. Progress 0.5 gives
		// about 1.0877, past the end, before settling at 1.
		delta -= 1;
		innerAction_.step(delta * delta * ((overshoot + 1) * delta + overshoot) + 1);
	}
	
}

/// <summary>
/// 退回缓入缓出.
/// </summary>
public class CCEaseBackInOut : CCEaseBackIn
{
	public CCEaseBackInOut(CCActionInterval innerAct)
		: base(innerAct)
	{
		// This runs after CCEaseBackIn's constructor has set 1.70158, so the larger value, about
		// 2.5949, wins.
		overshoot = 1.70158f * 1.525f;
	}
	
	protected internal override void step(float t)
	{
		// Doubled progress splits into two halves, each halved in height. Progress 0.5 takes the
		// second branch with t = -1 and gives (-(o+1) + o)/2 + 1 = 0.5.
		t = t * 2;
		if (t < 1)
		{
			innerAction_.step(t * t * ((overshoot + 1) * t - overshoot) / 2);
		}
		else
		{
			t = t - 2;
			innerAction_.step(t * t * ((overshoot + 1) * t + overshoot) / 2 + 1);
		}
	}
	
}
