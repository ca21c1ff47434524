/*
 * Geometry checks for a pitch centred on the origin, with x running across its width and z along
 * its length, so each touchline or goal line sits at half the width or length on either side. The
 * Football overloads widen each boundary by the ball's realRadius; the Vector3 overloads test the
 * bare point. isGoal builds on isOutBottom and then checks the goal opening and depth.
 * farPassDistance is the only mutable setting and is read by isFarPassBall.
 */
using UnityEngine;
using SimpleJson;
using LitJson;
using IFix.Core;


public class FootballField
{
    public readonly float Width = 68;
    public readonly float Length = 105;
    public readonly float CerterRadius = 9.15f;
    public readonly float PenaltyAreaWidth = 5.5f;
    public readonly float PenaltyAreaLength = 18.32f;
    public readonly float GoalAreaWidth = 16.5f;
    public readonly float GoalAreaLength = 40.32f;
    public readonly float PenaltyPointRadius = 9.15f;
    public readonly float PenaltyPointFromGoalLine = 11f;
    public readonly float GoalmouthLength = 7.32f;
    public readonly float GoalmouthHeight = 2.44f;
    public readonly float GoalmouthDeep = 3.6f;

    public float farPassDistance = 20f;

	
	[IFix.Core.IDTagAttribute(0)]
	public bool isOutSide (Vector3 pos)
	{	
		return Mathf.Abs (pos.x) > Width * 0.5f;
	}
	
	[IFix.Core.IDTagAttribute(0)]
	public bool isOutBottom (Vector3 pos)
	{	
		return Mathf.Abs (pos.z) > Length * 0.5;
	}
	
	[IFix.Core.IDTagAttribute(1)]
	public bool isOutSide (Football football)
	{
		return Mathf.Abs (football.transform.position.x) > Width * 0.5f + football.realRadius;
	}
	
	[IFix.Core.IDTagAttribute(1)]
	public bool isOutBottom (Football football)
	{
		return Mathf.Abs (football.transform.position.z) > Length * 0.5 + football.realRadius;
	}
	
	[IFix.Core.IDTagAttribute(1)]
	public bool isGoal (Football football)
	{
		
		float x = Mathf.Abs (football.transform.position.x);
		float z = Mathf.Abs (football.transform.position.z);
		float y = football.transform.position.y;
		float r = football.realRadius;
		
		// Example with r = 0.11: a ball at x = 3, y = 1, z = 53 is past 52.5 + 0.11 = 52.61, and
		// inside 3.66 + 0.11, 2.44 + 0.11 and 52.5 + 3.6 + 0.11 = 56.21, so it counts as a goal.
		// Abs on x and z makes both ends behave the same.
		if (isOutBottom (football) && x < GoalmouthLength * 0.5f + r && y < GoalmouthHeight + r
			&& z < Length * 0.5f + GoalmouthDeep + r) {
			return true;
		}
		return false;

	}
	
	
	[IFix.Core.IDTagAttribute(0)]
	public bool isGoal (Vector3 targetPoint)
	{
		float x = Mathf.Abs (targetPoint.x);
		float z = Mathf.Abs (targetPoint.z);
		float y = targetPoint.y;
		// A fixed margin of 0.111 takes the place of the ball radius, since only a point is given.
		float r = 0.111f;
		if (isOutBottom (targetPoint) && x < GoalmouthLength * 0.5f + r && y < GoalmouthHeight + r
			&& z < Length * 0.5f + GoalmouthDeep + r) {
			return true;
		}
		return false;
	}

    public bool isFarPassBall(float distanse)
	{
		return distanse > farPassDistance;
	}

	public bool isInMidfieldPosition (Vector3 position, bool inOtherField)
	{
		// The && binds before ||, so the result is true whenever inOtherField is true; otherwise
		// it is true only when |z| is under 25.
		if (Mathf.Abs (position.z) < 25f && inOtherField == false ||
			inOtherField == true) {
			return true;
		}
		
		return false;
	}
}
