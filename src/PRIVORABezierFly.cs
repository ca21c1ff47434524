/*
 * Flies a plane sprite along a list of curve points, then plays a growing, spinning, fading ball
 * and three light flashes. Start builds the curve points through Init and then runs the Move
 * coroutine once. Init deduplicates the waypoint positions and asks BezierUtils for the point list
 * that Move steps through. On later enables, the three transforms are collapsed to zero scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABezierFly : MonoBehaviour 
{
    [SerializeField] protected Transform plane_;
    [SerializeField] protected Transform light_;
    [SerializeField] protected Transform ball_;
    [SerializeField] protected int pointCount = 6;
    [SerializeField] protected Transform[] wayPoint;
    protected Coroutine coroutine_;
    Vector3[] linePointList;

    private bool first = true; //生成时执行，OnEnable重复调用会重复执行

    void Start()
    {
        Init();
        // linePointList 是一段曲线被点分割很多段的点组成的数组
        coroutine_ = StartCoroutine(Move());

        first = false;
    }
    /// <summary>
    /// Unity calls OnEnable before Start, so the first call returns early; later calls only hide
    /// the three transforms and do not start Move again.
    /// </summary>
    void OnEnable()
    {
        if (first)
            return;

        ball_.localScale = Vector3.zero;
        light_.localScale = Vector3.zero;
        plane_.localScale = Vector3.zero;
    }

    void Update()
    {
        
    }

    public void Init()
    {
        // The serialized default of 6 is replaced by the waypoint count before the curve helper is
        // called.
        pointCount = wayPoint.Length;

        // 如果坐标重复结果点少了
        List<Vector3> wayPointList = new List<Vector3>();
        for (int i = 0; i < pointCount; ++i)
        {
            // List.Contains compares Vector3 values exactly, so only identical positions are
            // dropped, and the first occurrence keeps its place.
            if (!wayPointList.Contains(wayPoint[i].position))
            {
                wayPointList.Add(wayPoint[i].position);
            }
        }
        linePointList = BezierUtils.GetBeizerPointList(pointCount, wayPointList);
    }

    public void OnDrawGizmos()
    {
        Init();
        Gizmos.color = Color.yellow;
    }
    public IEnumerator Move()
    {
        ball_.localScale = Vector3.zero;
        light_.localScale = Vector3.zero;

        Vector3 r = plane_.localEulerAngles;
        plane_.localScale = Vector3.one;
        plane_.localEulerAngles = r;

        // The loop stops two points short of the end: with 6 curve points, i runs 0 to 3, giving 4
        // steps of 0.15 s each.
        for (int i = 0; i < linePointList.Length - 2; i++)
        {
            // Lerp with t = 1 returns its second argument, so the plane jumps straight to point
            // i+1.
            plane_.position = Vector3.Lerp(linePointList[i], linePointList[i + 1], 1);//沿贝塞尔曲线运动
            // y points from the next point back to the current one; SignedAngle measures in the XY
            // plane, and rotating by it about Z turns the plane's right axis onto y.
            Vector3 y = linePointList[i] - linePointList[i + 1];
            float angle = Vector2.SignedAngle(plane_.right, y);
            plane_.Rotate(0, 0, angle);//转动

            yield return new WaitForSeconds(0.15f);
        }

        plane_.localScale = Vector3.zero;

        for (int i = 0; i < 10; ++i)
        {
            // Over ten frames of 0.05 s, the ball scales from 1.0 to 2.8 and gains 30·i degrees of
            // Z rotation per frame, while alpha falls from 1 to 0.55.
            ball_.localScale = Vector3.one * (i * 0.2f + 1);
            ball_.Rotate(Vector3.forward * i * 30f);
            ball_.GetComponent<Image>().color = new Color(1, 1, 1, 1 - i * 0.05f);
            yield return new WaitForSeconds(0.05f);
        }

        ball_.localScale = Vector3.zero;

        for (int i = 0; i < 3; ++i)
        {
            // Three 0.1 s on/off flashes, with the last one at 0.9 scale.
            if (i == 2)
            {
                light_.localScale = Vector3.one * 0.9f;
            }
            else
            {
                light_.localScale = Vector3.one;
            }
            yield return new WaitForSeconds(0.1f);

            light_.localScale = Vector3.zero;
            yield return new WaitForSeconds(0.1f);
        }


        yield return new WaitForSeconds(0.3f);
    }
}
