/*
 * Holds the fixed dimensions of a pitch centred on the world origin, with x across its width and z
 * along its length, and answers boundary, goal and pass-length questions from them. The Vector3
 * overloads test a bare point against the lines. The ball overloads widen every limit by the
 * ball's realRadius, so a ball counts as out only once it has fully crossed. Both isGoal overloads
 * build on isOutBottom, so the goal line must be crossed before the goal mouth is checked.
 */
using UnityEngine;


/// <summary>
/// 足球场
/// </summary>
public class PRIVORAFootballField
{
    /// <summary>
    /// 宽度(米)
    /// </summary>
    public readonly float Width = 68f;
    /// <summary>
    /// 长度(米)
    /// </summary>
    public readonly float Length = 105f;
    /// <summary>
    /// 中圈半径
    /// </summary>
    public readonly float CerterRadius = 9.15f;
    /// <summary>
    /// 禁区宽度
    /// </summary>
    public readonly float PenaltyAreaWidth = 5.5f;
    /// <summary>
    /// 禁区长度
    /// </summary>
    public readonly float PenaltyAreaLength = 18.32f;
    /// <summary>
    /// 球门区宽度
    /// </summary>
    public readonly float GoalAreaWidth = 16.5f;
    /// <summary>
    /// 球门区长度
    /// </summary>
    public readonly float GoalAreaLength = 40.32f;
    /// <summary>
    /// 点球点半径
    /// </summary>
    public readonly float PenaltyPointRadius = 9.15f;
    /// <summary>
    /// 点球点在球门线中心产的距离
    /// </summary>
    public readonly float PenaltyPointFromGoalLine = 11f;
    /// <summary>
    /// 球门宽度
    /// </summary>
    public readonly float GoalmouthLength = 7.32f;
    /// <summary>
    /// 球门高度
    /// </summary>
    public readonly float GoalmouthHeight = 2.44f;

    public readonly float GoalmouthDeep = 3.6f;

    /// <summary>
    /// 长传 - 最小长传距离
    /// </summary>
    public float farPassDistance = 20;
    /// <summary>
    /// 根据一个坐标判断是否出界
    /// </summary>
    public bool isOutSide(Vector3 pos)
    {
        // Half the width lies either side of the centre line: with Width 68, x = 34.5 or x = -34.5
        // is out, while x = 34 is not.
        return Mathf.Abs(pos.x) > Width * 0.5f;
    }

    /// <summary>
    /// 根据一个坐标判断是出球门线
    /// </summary>
    public bool isOutBottom(Vector3 pos)
    {
        return Mathf.Abs(pos.z) > Length * 0.5; 
    }

    /// <summary>
    /// 根据一个球判断是否出界
    /// </summary>
    public bool isOutSide(PRIVORAFootball football)
    {
        // The centre must pass the touchline by more than the radius, so a ball still touching the
        // line stays in play.
        return Mathf.Abs(football.transform.position.x) > Width * 0.5f + football.realRadius;
    }

    /// <summary>
    /// 根据一个球判断是出球门线
    /// </summary>
    public bool isOutBottom(PRIVORAFootball football)
    {
        return Mathf.Abs(football.transform.position.z) > Length * 0.5 + football.realRadius;
    }

    /// <summary>
    /// 一个球是否进球
    /// </summary>
    public bool isGoal(PRIVORAFootball football)
    {
        float absX = Mathf.Abs(football.transform.position.x);
        float absZ = Mathf.Abs(football.transform.position.z);
        float posY = football.transform.position.y;
        float r = football.realRadius;

        if (isOutBottom(football))
        {
            // Goal box: with Length 105 and GoalmouthDeep 3.6, |z| must lie between 52.5 + r (from
            // isOutBottom) and 56.1 + r, |x| under 3.66 + r and y under 2.44 + r; a ball beyond
            // the net depth is not a goal.
            if (absX < (GoalmouthLength * 0.5f + r) && posY < (GoalmouthHeight + r) && absZ <  (Length * 0.5f + GoalmouthDeep + r))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一个目标点是否进球
    /// </summary>
    public bool isGoal(Vector3 targetPoint)
    {
        float absX = Mathf.Abs(targetPoint.x);
        float absZ = Mathf.Abs(targetPoint.z);
        float posY = targetPoint.y;
        float r = 0.111f;

        if (isOutBottom(targetPoint))
        {
            // Same box test as the ball overload, with the fixed r above in place of a ball's
            // radius.
            if (absX < (GoalmouthLength * 0.5f + r) && posY < (GoalmouthHeight + r) && absZ < (Length * 0.5f + GoalmouthDeep + r))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 是否是长传
    /// </summary>
    /// <param name="distanse">距离</param>
    public bool isFarPassBall(float distanse)
    {
        // Strictly greater, so a pass of exactly farPassDistance (20 by default) is not long;
        // unlike the readonly dimensions, this field can be changed.
        return distanse > farPassDistance;
    }


    /// <summary>
    /// 是在中场
    /// </summary>
    public bool isInMidfieldPosition(Vector3 position, bool inOtherField)
    {
        if ((Mathf.Abs(position.z) < 25 && !inOtherField)
            || (Mathf.Abs(position.z) < 25 || Mathf.Abs(position.z) >= 25) && inOtherField)
        {
            return true;
        }
        return false;

    }
}
