/*
 * Sets up a volley shot on top of the heading-shot AI and replaces how it picks the kicking foot,
 * where the player stands to meet the ball, and how the player turns before the strike. Each
 * override first asks IFix whether a patch is registered under its id, and if so returns the patch
 * wrapper's result instead of running its own body. The public one-line methods at the end call
 * the base-class versions of these overrides directly.
 */
using UnityEngine;
using LitJson;
using IFix;
public class PRIVORAAirVolleyAI : PRIVORAHeadingShootSkillAI
{
	public PRIVORAAirVolleyAI()
    {
		this.level = 8;
		this.cannotHitY = -0.5f;
		// Lowers the inherited ratio by 0.02 rather than replacing it.
		this.ratio -= 0.02f;
		this.param = PRIVORAAnimatorParam.AirVolley;
	}

	protected override PRIVORADirData genDirData(PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13772))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13772).__Gen_Wrap_799(this, currentBaller, football);    
		}    
		PRIVORADirData result = new PRIVORADirData();
		result.dir = 1f;
		result.trans = currentBaller.rightFootTransform;
		// If the ball started at a larger x than the player, it is struck with the left foot and
		// dir -1. Otherwise the defaults apply: the right foot and dir 1.
		if (football.trajectory.initPosition.x > currentBaller.transform.position.x)
		{
			result.dir = -1f;
			result.trans = currentBaller.leftFootTransform;
		}
		return result;
	}

	protected override void beginAnimation(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13773))    
		{    
		    IFix.WrappersManagerImpl.GetPatch(13773).__Gen_Wrap_7(this, currentBaller);    
		    return;    
		}    
		base.beginAnimation(currentBaller);
		currentBaller.isHeadIKEnabled = true;
	}

	protected override Vector3 getStandPos(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13775))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13775).__Gen_Wrap_800(this, fallPos, currentBaller, football);    
		}    
		// Stands 0.35 behind the fall point along the attack direction and moves 0.35 along x,
		// toward +x when the ball started at negative x. For example, fallPos (2,0,10),
		// attackForward (0,0,1) and a start x of -3 give (2.35,0,9.65).
		return fallPos - currentBaller.team.attackForward * 0.35f + ((football.trajectory.initPosition.x < 0f) ? Vector3.right : Vector3.left) * 0.35f;
	}

	protected override void executeDirect(PRIVORABaller currentBaller, Vector3 target)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13776))    
		{    
		    IFix.WrappersManagerImpl.GetPatch(13776).__Gen_Wrap_790(this, currentBaller, target);    
		    return;    
		}    
		currentBaller.ForwardTo(target);
	}
	public PRIVORADirData nik(PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		return base.genDirData(currentBaller, football);
	}
	public void nil(PRIVORABaller currentBaller)
	{
		base.beginAnimation(currentBaller);
	}
	public Vector3 nim(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		return base.getStandPos(fallPos, currentBaller, football);
	}
	public void nin(PRIVORABaller currentBaller, Vector3 target)
	{
		base.executeDirect(currentBaller, target);
	}
}
