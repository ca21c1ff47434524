/*
 * Evaluates Bezier curves at a parameter t by repeated linear interpolation between neighbouring
 * control points. It also samples quadratic or any-degree curves into arrays of evenly spaced
 * points by calling the matching BezierPoint overload once per segment.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BezierUtils
{
    //一次贝塞尔
    public static Vector3 BezierPoint(Vector3 p0, Vector3 p1, float t)
    {
        return (1 - t) * p0 + t * p1;
    }

    //二次贝塞尔
    public static Vector3 BezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        // This is a De Casteljau step: interpolate each adjacent pair, then interpolate the two
        // results, so t = 0 gives p0 and t = 1 gives p2.
        Vector3 p01 = (1 - t) * p0 + t * p1;
        Vector3 p12 = (1 - t) * p1 + t * p2;
        return (1 - t) * p01 + t * p12;
    }

    //三次贝塞尔
    public static Vector3 BezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        Vector3 p01 = (1 - t) * p0 + t * p1;
        Vector3 p12 = (1 - t) * p1 + t * p2;
        Vector3 p23 = (1 - t) * p2 + t * p3;
        Vector3 p02 = (1 - t) * p01 + t * p12;
        Vector3 p13 = (1 - t) * p12 + t * p23;
        return (1 - t) * p02 + t * p13;
    }

    //多次贝塞尔
    public static Vector3 BezierPoint(float t, List<Vector3> p)
    {
        // Each recursion level shortens the list by one, so n points recurse n - 1 times. The list
        // needs at least one point, and a single point is returned as the curve.
        if (p.Count < 2)
        {
            return p[0];
        }

        List<Vector3> pList = new List<Vector3>();
        for (int i = 0; i < p.Count - 1; i++)
        {
            Vector3 pi = (1 - t) * p[i] + t * p[i + 1];
            pList.Add(pi);
        }
        return BezierPoint(t, pList);
    }

    //获取贝塞尔曲线上的点集(适用于二次贝塞尔曲线时，入参只支持3个点)
    public static Vector3[] GetBeizerPointList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        Vector3[] path = new Vector3[segmentNum];
        // t runs from 1/segmentNum up to 1, so the start point is left out and the last entry
        // equals the end point; segmentNum 4 gives t = 0.25, 0.5, 0.75, 1, and segmentNum 0 yields
        // an empty array.
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = i / (float)segmentNum;
            Vector3 pixel = BezierUtils.BezierPoint(startPoint, controlPoint, endPoint, t);
            path[i - 1] = pixel;
        }
        return path;
    }

    //多节点的贝塞尔曲线上点集(适用于多次贝塞尔曲线时。例如：入参包含3，4，5等个数的点)
    public static Vector3[] GetBeizerPointList(int segmentNum, List<Vector3> p)
    {
        Vector3[] path = new Vector3[segmentNum];
        for (int i = 1; i <= segmentNum; i++)
        {
            Vector3 pixel = BezierUtils.BezierPoint(i / (float)segmentNum, p);
            path[i - 1] = pixel;
        }
        return path;
    }
}
