using System;
using UnityEngine;

/// <summary>
/// 通用数据的数学方法
/// </summary>
public sealed class CCMath
{

    /// <summary>
    /// 随机取positiong_center为中心。以minR和maxR为区分半径。的点
    /// </summary>
    public static Vector3 createRandomPositon(Vector3 center, float minRadius, float maxRadius)
    {

        // The direction is drawn over the full circle, and the distance from center lies in
        // [minRadius, maxRadius].
        float radius = UnityEngine.Random.Range(minRadius, maxRadius);
        float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
        Vector3 pos = new Vector3(
       radius * Mathf.Cos(angle),
        0,
        radius * Mathf.Sin(angle));

        return center + pos;
    }

    //重力值
    public static float g()
    {

        // Gravity is read from the physics settings each call. Its sign is dropped, so this is a
        // magnitude.
        return Math.Abs(Physics.gravity.y);
    }

    /// <summary>
    /// 设置A到B之间的随机数(含A，不含B)
    /// </summary>
    public static int RandaomA_B(int A, int B)
    {

        return UnityEngine.Random.Range(A, B);

    }

    /// <summary>
    /// 设置A到B之间的随机数(含端点)
    /// </summary>
    public static float RandaomA_B(float A, float B)
    {

        return UnityEngine.Random.Range(A, B);
    }


    /// <summary>
    /// 1~100随机数
    /// </summary>
    public static int Randaom1_101()
    {
        // Int Range excludes the upper bound, so the result is 1 to 100 inclusive.
        return UnityEngine.Random.Range(1, 101);
    }

    /// <summary>
    /// 0.01~1.00的随机
    /// </summary>
    public static float Randaom100Percent()
    {
        // The result comes in steps of 0.01, from 0.01 to 1.00. It never returns 0.
        return (float)UnityEngine.Random.Range(1, 101) / (float)100;
    }

    /// <summary>
    /// 随机-1或1 用于计算随机浮动 的方向
    /// </summary>
    public static float RandaomMinus1_1()
    {
        // A draw of exactly 0.5 returns -1, so -1 is very slightly more likely.
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    /// <summary>
    /// 随机true或者false
    /// </summary>
    public static bool RandaomTrueFalse()
    {
        return RandaomMinus1_1() > 0;
    }



    /// <summary>
    /// 是否被大技能打中脑部
    /// </summary>
    public static bool isHeadShootSkill()
    {
        var value = UnityEngine.Random.Range(1, 101);
        // Values 1 to 50 out of 1 to 100 give a 50% chance.
        return value < 51;
    }


    /// <summary>
    /// 绕Y轴旋转向量v`angle`(degree)度并返回.
    /// </summary>
    public static Vector3 RotateYByCW(Vector3 v, float angle)
    {
        // Unity's Euler Y rotation turns vectors clockwise when viewed from above (+Y) in its
        // left-handed frame.
        return Quaternion.Euler(new Vector3(0, angle, 0)) * v;
    }
    /// <summary>
    /// 时间单位是秒转化为 02:03
    /// </summary>
    /// <returns>The second to M m s s.</returns>
    /// <param name="time">Time.</param>
    public static string TimeSecondToMMSS(float time)
    {
        // FloorToInt rounds toward negative infinity, so negative times produce negative fields,
        // for example -1 s gives "00:-1".
        int intTime = Mathf.FloorToInt(time);
        // Minutes are not wrapped at 60, so 3725 s gives "62:05".
        return string.Format("{0:d2}:{1:d2}", intTime / 60, intTime % 60);
    }

    /// <summary>
    /// 时间单位是秒转化为 20:20:20
    /// </summary>
    /// <returns>The second to M m S s.</returns>
    /// <param name="time">Time.</param>
    public static string TimeSecondToHHMMSS(float time)
    {
        int intTime = Mathf.FloorToInt(time);
        // Whole days are dropped, so 90061 s (1 day 1:01:01) gives "01:01:01".
        int hh = intTime % (86400) / 3600;
        int mm = intTime % (86400) % (3600) / 60;
        int ss = intTime % (86400) % (3600) % 60;
        return string.Format("{0:d2}:{1:d2}:{2:d2}", hh, mm, ss);
    }

    /// <summary>
    /// 时间单位是秒转化为 1天02:03:04 02:03:04
    /// </summary>
    /// <returns>The second to DDH HMM ss.</returns>
    /// <param name="time">Time.</param>
    public static string TimeSecondToDDHHMMSS(float time)
    {
        int intTime = Mathf.FloorToInt(time);
        int dd = intTime / (86400);
        int hh = intTime % (86400) / 3600;
        int mm = intTime % (86400) % (3600) / 60;
        int ss = intTime % (86400) % (3600) % 60;
        if (dd > 0)
        {
            return string.Format("{0}天 {1:d2}:{2:d2}:{3:d2}", dd, hh, mm, ss);
        }
        else
        {
            return string.Format("{0:d2}:{1:d2}:{2:d2}", hh, mm, ss);
        }
    }

    /// <summary>
    /// 时间单位是秒转化为 02:03 和 02.03
    /// </summary>
    /// <returns>The second to MMSS new.</returns>
    /// <param name="time">Time.</param>
    public static string TimeSecondToMMSSNew(float time)
    {
        int intTime = Mathf.FloorToInt(time);
        int mm = intTime / 60;
        if (mm > 0)
        {
            // Hundredths are truncated, not rounded. For example, 65.257 s gives "01:05.25".
            return string.Format("{0:d2}:{1:d2}.{2:d2}", mm, intTime % 60, (int)((time - intTime) * 100));
        }
        else
        {
            return string.Format("{0:d2}.{1:d2}", intTime % 60, (int)((time - intTime) * 100));
        }
    }


    /// <summary>
    /// 时间单位是毫秒 转化为 02:03
    /// </summary>
    /// <returns>The second to M m s s.</returns>
    /// <param name="mtime">Time.</param>
    public static string TimeMillisecondToMMSS(int mtime)
    {
        // Integer division drops the milliseconds, so 1999 ms gives "00:01".
        int intTime = mtime / 1000;
        return string.Format("{0:d2}:{1:d2}", intTime / 60, intTime % 60);
    }

    /// <summary>
    /// 将v限制在min和max之间，返回限制后的值
    /// </summary>
    public static float ClampRang(float v, float min, float max)
    {
        // If min > max, the min check runs last and wins, so the result is always min.
        if (v > max)
        {
            v = max;
        }
        if (v < min)
        {
            v = min;
        }
        return v;
    }



    #region 几何计算

    public static float DistanceFromSegment(Vector3 p, Vector3 a, Vector3 b)
    {
        float distance;
        DistanceFromSegment(p, a, b, out distance);

        return distance;
    }

    public static bool DistanceFromSegment(Vector3 p, Vector3 a, Vector3 b, out float distance)
    {
        Vector3 ab = b - a;
        Vector3 ap = p - a;
        float temp = Vector3.Dot(ab, ap);
        // The projection falls before a, so the nearest point is a. A false result means an
        // endpoint was used.
        if (temp <= 0)
        {
            distance = Vector3.Distance(a, p);
            return false;
        }
        float len = Vector3.Dot(ab, ab);
        // The projection falls past b. If a equals b, then temp is 0 and the first check already
        // returns, so len is never 0 in the division below.
        if (temp >= len)
        {
            distance = Vector3.Distance(b, p);
            return false;
        }
        temp /= len;
        // q is the foot of the perpendicular from p on the segment, strictly between a and b.
        Vector3 q = a + temp * ab;
        distance = Vector3.Distance(p, q);
        return true;
    }

    #endregion

    #region Lambert’s W function

    public static class Advanced
    {
        private const double EI = 0.36787944117144233; //  EI = exp(-1)

        /// <summary>
        /// Calculates the W function of a number.
        /// </summary>
        /// <param name="x">The number to calculate with.</param>
        /// <returns>Returns the result of the Lambert's W function.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the value is approximately less than -0.3678794.</exception>
        public static double LambertW(double x)
        {
            // Inputs below -1/e have no real W value. At exactly -1/e the result is -1.
            if (x < -0.36787944117144233)
            {
                throw new ArgumentOutOfRangeException("x:" + x);
            }
            double result;
            // This threshold is -1/(2e). Between -1/e and this point the branch-point series gives
            // the starting guess.
            if (x < -0.18393972058572117)
            {
                result = Lambert_SeriesSmall(x);
                // Within 1e-6 of -1/e the series value is returned as is, because Halley's step
                // divides by (w0 + 1), which is near zero here.
                if (x + 0.36787944117144233 < 1E-06)
                {
                    return result;
                }
            }
            else
            {
                if (x < 0.36787944117144233)
                {
                    result = Lambert_SeriesZero(x);
                }
                else
                {
                    if (x > Math.E)
                    {
                        result = Lambert_SeriesLarge(x);
                    }
                    else
                    {
                        // Between 1/e and e neither series is used. The fixed guess of 0.5 lies
                        // between W(1/e) ≈ 0.28 and W(e) = 1.
                        result = 0.5;
                    }
                }
            }
            result = Lambert_Halley(x, result);
            return result;
        }

        /// <summary>
        /// Calculates the W function of a number using Halley's iteration method.
        /// </summary>
        /// <param name="x">The number to calculate with.</param>
        /// <param name="w0">The initial value for interation.</param>
        /// <returns>Returns the result of the Lambert's W function.</returns>
        /// <exception cref="System.Exception">Thrown in the case of non-convergence.</exception>
        private static double Lambert_Halley(double x, double w0)
        {
            for (int i = 0; i < 250; i++)
            {
                double expW = Math.Exp(w0);
                double residual = expW * w0 - x;
                // Halley update for f(w) = w*e^w - x. For example, x = e with w0 = 0.5 converges
                // to 1.
                double step = residual / ((w0 + 1.0) * expW - (w0 + 2.0) / (w0 + 1.0) * residual / 2.0);
                double nextW = w0 - step;
                // Iteration stops only when a step leaves w0 exactly unchanged, with no tolerance.
                // If rounding makes the value flip between two neighbours, all 250 rounds run and
                // the method throws.
                if (nextW == w0)
                {
                    return nextW;
                }
                w0 = nextW;
            }
            throw new Exception("NonconvergenceException");
        }

        /// <summary>
        /// Approximates the W function for a small number.
        /// </summary>
        /// <param name="x">The number to approximate.</param>
        /// <returns>Returns the approximation of the Lambert's W function.</returns>
        private static double Lambert_SeriesZero(double x)
        {
            return x - x * x + 1.5 * x * x * x - 2.6666666666666665 * x * x * x * x;
        }

        /// <summary>
        /// Approximates the W function for a small number.
        /// </summary>
        /// <param name="x">The number to approximate.</param>
        /// <returns>Returns the approximation of the Lambert's W function.</returns>
        private static double Lambert_SeriesSmall(double x)
        {
            // p is sqrt(2(e*x + 1)), which is 0 at x = -1/e. W is expanded in powers of p
            // around that point.
            double p = Math.Sqrt(2.0 * (Math.E * x + 1.0));
            return -1.0 + p - p * p / 3.0 + 0.1527777777777778 * p * p * p - 0.07962962962962963 * p * p * p * p;
        }

        /// <summary>
        /// Approximates the W function for a large number.
        /// </summary>
        /// <param name="x">The number to approximate.</param>
        /// <returns>Returns the approximation of the Lambert's W function.</returns>
        private static double Lambert_SeriesLarge(double x)
        {
            double logX = Math.Log(x);
            double logLogX = Math.Log(logX);
            // This is the asymptotic expansion ln x - ln ln x + ... It needs ln x > 0, which the
            // caller ensures because it uses this only for x > e.
            return logX - logLogX + logLogX / logX + logLogX * (logLogX - 2.0) / logX / logX / 2.0;
        }

        internal static class Global
        {
            public const int SeriesMax = 250;

            public static readonly double SqrtMax = Math.Pow(2.0, 512.0);
            public static readonly double Accuracy = Math.Pow(2.0, -49.0);

            public const double TwoPI = 6.283185307179586;
            public const double HalfPI = 1.5707963267948966;

            public static readonly double SqrtTwo = Math.Sqrt(2.0);
            public static readonly double SqrtThree = Math.Sqrt(3.0);
            public static readonly double SqrtPI = Math.Sqrt(3.141592653589793);
            public static readonly double SqrtTwoPI = Math.Sqrt(TwoPI);
            public static readonly double SqrtHalfPI = Math.Sqrt(HalfPI);

            public static readonly double LogTwo = Math.Log(2.0);

            public static void Swap<T>(ref T a, ref T b)
            {
                T t = a;
                a = b;
                b = t;
            }
        }
    }
    #endregion
}
