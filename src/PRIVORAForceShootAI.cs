/*
 * A strong-shot AI built on the volley AI. It sets its own ratio, level, animation parameter,
 * joystick trigger, highest priority and match forcing, and replaces the standing position. think
 * returns true only when a patch is registered for its id and that patch reports true.
 */
using UnityEngine;
using LitJson;
using IFix;
public class PRIVORAForceShootAI : PRIVORAAirVolleyAI
{
	public PRIVORAForceShootAI()
    {
		this.ratio = 0.3234f;
		this.level = 6;
		this.forceMatch = true;
		this.param = PRIVORAAnimatorParam.ProwessShoot;
		this.priority = DFCAIPriority.HighesetHigher;
		this.type = DFCAIType.Joystick;
		this.priority = DFCAIPriority.HighesetHigher;
	}

	protected override bool think(PRIVORABaller currentBaller)
	{
		return IFix.WrappersManagerImpl.IsPatched(13857) && IFix.WrappersManagerImpl.GetPatch(13857).__Gen_Wrap_30(this, currentBaller);
	}

	protected override Vector3 getStandPos(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13858))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13858).__Gen_Wrap_800(this, fallPos, currentBaller, football);    
		}    
		Vector3 result;
		if (football.GetComponent<Rigidbody>().velocity.sqrMagnitude > 25f)
		{
			result = football.trajectory.targetPosition + currentBaller.team.attackForward.z * this.param.offsetPos;
		}
		else
		{
			result = football.transform.position;
		}
		return result;
	}
	public bool njl(PRIVORABaller currentBaller)
	{
		return base.think(currentBaller);
	}
	public Vector3 njm(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
	{
		return base.getStandPos(fallPos, currentBaller, football);
	}
}
