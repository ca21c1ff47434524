/*
 * Static helpers shared by the game: random draws built on UnityEngine.Random, clock-style text
 * from second counts, clamping, point-to-segment distance and a rotation about Y. The methods hold
 * no state and are independent, except that RandaomTrueFalse builds on RandaomMinus1_1 and the
 * two-argument-result DistanceFromSegment wraps the overload with an out parameter. The nested
 * Advanced class evaluates the principal branch of the Lambert W function: LambertW picks a series
 * approximation suited to the region of x as a starting guess, then refines it with
 * Lambert_Halley.
 */
using System;
using UnityEngine;

public sealed class PRIVORAMath{

	public static Vector3 createRandomPositon(Vector3 center,float minRadius,float maxRadius)
	{
		// The offset lies on the XZ plane, so the result keeps center.y. The direction is drawn over
		// the full circle, and the distance from center lies between minRadius and maxRadius.
		float radius = UnityEngine.Random.Range(minRadius, maxRadius);
		// The radius, not its square, is drawn uniformly, so points are denser per unit area near
		// minRadius than near maxRadius.
		float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
		Vector3 destOffSet = new Vector3(radius * Mathf.Cos(angle), 0, radius * Mathf.Sin(angle));
		
		return center + destOffSet;
	}

	//获取重力值
	public static float g()
	{
		// Only the Y component is read, and its absolute value is taken so callers get a positive
		// magnitude even though gravity normally points down.
		return Math.Abs(Physics.gravity.y);
	}
	


	/// <summary>
	/// 返回区间随机数
	/// </summary>
	/// <param name="A">起始值（包含）</param>
	/// <param name="B">结束值（不包含）</param>
	/// <returns></returns>
	public static int RandaomA_B(int A, int B){
		// Unity's integer overload excludes B, so RandaomA_B(1, 4) yields 1, 2 or 3.
		return UnityEngine.Random.Range (A, B);
	}
	
	/// <summary>
	/// 返回区间随机数
	/// </summary>
	/// <param name="A">起始值（包含）</param>
	/// <param name="B">结束值（不包含）</param>
	/// <returns></returns>
	public static float RandaomA_B(float A, float B){
		// Unity's float overload of Random.Range treats both bounds as inclusive, so B itself can
		// be returned.
		return UnityEngine.Random.Range (A, B);
	}

	/// <summary>
	/// 随机1-100
	/// </summary>
	/// <returns></returns>
	public static int Randaom1_101(){
		return UnityEngine.Random.Range (1, 101);
	}
	
	/// <summary>
	/// 结果: 0.01-1
	/// </summary>
	/// <returns></returns>
	public static float Randaom100Percent(){
		// The integer draw is 1..100, so the result is 0.01 to 1.00 in steps of 0.01.
		return (float)(UnityEngine.Random.Range (1, 101) / 100f);
	}

	/// <summary>
	/// 结果: -1或1
	/// </summary>
	/// <returns></returns>
	public static float RandaomMinus1_1()
	{
		// A draw of exactly 0.5 falls to -1, since only values above 0.5 give 1.
		return ((UnityEngine.Random.Range (0f, 1f) > 0.5f) ? 1f : -1f);
	}	
	
	/// <summary>
	/// 结果: true/flase
	/// </summary>
	/// <returns></returns>
	public static bool RandaomTrueFalse()
	{
		// True exactly when RandaomMinus1_1 returns 1.
		return ((RandaomMinus1_1 () > 0) ? true : false);
	}

	public static bool isHeadShootSkill(){
		// The draw is 1..100, and 1..50 pass, so 50 of 100 outcomes return true.
		if (UnityEngine.Random.Range (1, 101) < 51) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	///  绕Y轴顺时针旋转
	/// </summary>
	/// <param name="v"></param>
	/// <param name="angle"></param>
	/// <returns></returns>
	public static Vector3 RotateYByCW (Vector3 v, float angle)
	{
		// In Unity's left-handed frame a positive angle turns clockwise seen from above, e.g.
		// (0,0,1) by 90 gives (1,0,0).
		return Quaternion.Euler (new Vector3 (0, angle, 0)) * v;
	}
	
	/// <summary>
	/// 将time转化为:60+秒(如:121秒转化为2分01)
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeSecondToMMSS(float time){
		int intTime = Mathf.FloorToInt (time);
		int Min = intTime / 60;
		// Minutes are not wrapped at an hour, so 3725 seconds gives "62:05".
		int Second = intTime - (Min * 60);
		
		return string.Format ("{0:d2}:{1:d2}", Min, Second);
	}
	
	/// <summary>
	/// 将time转化为:秒钟/60+秒+分钟/60 => 时分秒
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeSecondToHHMMSS(float time){
		int intTime = Mathf.FloorToInt (time);
		
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求得小时数(2)
		int hour = (intTime % 86400) / 3600;
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求余，在将余数换算成60, 求得分钟数(3)
		int min = (intTime % 86400) % 3600 / 60;
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求余，在将余数换算成60, 求余, 求得秒数(4)
		int second = (intTime % 86400) % 3600 % 60;
		
		// Whole days are dropped by the % 86400, so 90061 seconds gives "01:01:01".
		return string.Format ("{0:d2}:{1:d2}:{2:d2}", hour, min, second);
	}
	
	/// <summary>
	/// 将time转化为:秒钟/60+秒+分钟/60 => 时分秒
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeAllSecondToHHMMSS(int time){
		int intTime = time;
		
		// The three fields are hours, minutes and seconds of the total: 3725 gives 1, 125 / 60 = 2
		// and 5, printed "01:02:05"; hours are not wrapped at a day.
		int day = intTime / 3600;
		int hour = (intTime % 86400) % 3600 / 60;
		int min = (intTime % 86400) % 3600 % 60;
		
		return string.Format ("{0:d2}:{1:d2}:{2:d2}", day, hour, min);
	}
	
	/// <summary>
	/// 将time转化为:秒钟/60+秒+分钟/60 => 时分秒
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeAllSecondToHHMMSSNew(int time){
		int intTime = time;
		
		int day = intTime / 3600;
		int hour = (intTime % 86400) % 3600 / 60;
		int min = (intTime % 86400) % 3600 % 60;
		
		// Same fields as TimeAllSecondToHHMMSS without separators, so 3725 gives "010205".
		return string.Format ("{0:d2}{1:d2}{2:d2}", day, hour, min);
	}
	
	/// <summary>
	/// 将time转化为:天天+秒钟/60+秒+分钟/60 => 天天 时分秒
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeSecondToDDHHMMSS(float time){
		int intTime = Mathf.FloorToInt (time);
		
		// 将24小时换算成86400秒，求得天数(1)
		int day = intTime / 86400;
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求得小时数(2)
		int hour = (intTime % 86400) / 3600;
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求余，在将余数换算成60, 求得分钟数(3)
		int min = (intTime % 86400) % 3600 / 60;
		// 将24小时换算成86400秒，求余，在将余数换算成3600秒，求余，在将余数换算成60, 求余, 求得秒数(4)
		int second = (intTime % 86400) % 3600 % 60;
		// 计算后从大到小显示天数，小时数，分钟数，秒数
		if (day > 0) {
			// Only totals of at least one day get the day prefix, e.g. 90061 gives "1天 01:01:01".
			return string.Format ("{0}天 {1:d2}:{2:d2}:{3:d2}", day, hour, min, second);
		} else {
			return string.Format ("{0:d2}:{1:d2}:{2:d2}", hour, min, second);
		}
	}
	
	/// <summary>
	/// MMSS.SS
	/// </summary>
	/// <returns>The second to MMSSN.</returns>
	/// <param name="time">Time.</param>
	public static string TimeSecondToMMSSNew(float time){
		int intTime = Mathf.FloorToInt (time);
		int Min = intTime / 60;
		int Second = intTime - (Min * 60);
		if (Min > 0) {
			// The fraction is truncated to hundredths: 65.5 gives "01:05.50", while 5.25 takes the
			// other branch and gives "05.25".
			return string.Format ("{0:d2}:{1:d2}.{2:d2}", Min, Second,(int)((time-intTime)*100));
		} else {
			return string.Format ("{0:d2}.{1:d2}", Second,(int)((time-intTime)*100));
		}
	}
	
	/// <summary>
	/// 将time转化为:60+秒(如:121秒转化为2分01)
	/// IF 01:08 TO 08
	/// </summary>
	/// <param name="time">秒</param>
	/// <returns></returns>
	public static string TimeSecondToMMSSAndSS(float time){
		int intTime = Mathf.FloorToInt (time);
		int Min = intTime / 60;
		int Second = intTime % 60;
		if (Min > 0) {
			return string.Format ("{0:d2}:{1:d2}", intTime / 60, intTime % 60);
		} else {
			// Under a minute the seconds are returned unpadded, so 8.9 gives "8".
			return Second.ToString();
		}
	}
	
	/// <summary>
	/// 将time转化为:60+秒(如:121秒转化为2分01)
	/// </summary>
	/// <param name="mtime">秒*1000</param>
	/// <returns></returns>
	public static string TimeMillisecondToMMSS(int mtime){
		// Integer division drops the leftover milliseconds, so 125500 gives "02:05".
		int time = mtime / 1000;
		return string.Format ("{0:d2}:{1:d2}", time / 60, time % 60);
	}
	
	//格式化范围值
	//v: 需要格式化的值
	//min:最小
	//max:最大
	//保证v的值在min到max区间
	public static float ClampRang(float v,float min,float max)
	{
		if (v > max)
			v = max;
		// The min check runs last, so if min exceeds max the result is min.
		if (v < min)
			v = min;

		return v;
	}

	//获取点到线段的距离
	public static float DistanceFromSegment(Vector3 p, Vector3 a, Vector3 b){
		float d;
		// The bool telling whether the projection fell inside the segment is discarded.
		DistanceFromSegment(p, a, b, out d);
		return d;
	}
	
	//获取点到线段的距离
	//开关放outside是否在线段外
	//distance 距离
	public static bool DistanceFromSegment(Vector3 p, Vector3 a, Vector3 b, out float distance)
	{
		Vector3 c = b - a;
		Vector3 d = p - a;
		// e is the projection of p onto the direction a→b scaled by its length; zero or less means
		// the nearest point is a. When a equals b, c is zero, e is 0 and the distance to a is
		// returned.
		float e = Vector3.Dot(c,d);
		if (e <= 0f)
		{
			distance = Vector3.Distance(a, p);
			return false;
		}

		
		float f = Vector3.Dot(c,c);
		// f is the squared length of the segment, so e at or past f means p projects beyond b.
		if(e >= f)
		{
			distance = Vector3.Distance(b, p);
			return false;
		}
		
		// After dividing, e is the fraction along the segment between 0 and 1, and g is the foot
		// of the perpendicular from p.
		e /= f;
		Vector3 g = a + e * c;
		distance = Vector3.Distance(p, g);
		return true;
	}

	public static class Advanced
	{
		private const double EI = 0.36787944117144233; // 1.0 / Math.E;

		internal static class Global
		{
			/// <summary>
			/// Shared numeric constants plus a generic swap helper.
			/// </summary>
			public static readonly double SqrtMax = Math.Pow(2, 512);
			public static readonly double Accuracy = Math.Pow(2, -49);
			public static readonly double SqrtTwo = Math.Sqrt(2);
			public static readonly double SqrtThree = Math.Sqrt(3);

			public static readonly double SqrtPI = Math.Sqrt(Math.PI);
			public static readonly double SqrtTwoPI = Math.Sqrt(Math.PI * 2);
			public static readonly double SqrtHalfPI = Math.Sqrt(Math.PI / 2);

			public static readonly double LogTwo = Math.Log(2);

			public const int SeriesMax = 250;
			public const double TwoPI = 6.2831853071795862;
			public const double HalfPI = 1.5707963267948966;

			public static void Swap<T>(ref T a, ref T b)
			{
				T t = a;
				a = b;
                b = t;
			}
		}


		public static double LambertW(double x)
		{
			// Below -1/e the real W function has no value.
			if (x < -EI)
			{
				throw new ArgumentOutOfRangeException("x:" + x);
			}
			double w;

			// Near the branch point -1/e the series in sqrt(2(e·x+1)) is used as the start.
			if (x < -0.5 * EI)
			{
				w = Lambert_SeriesSmall(x);
				// Within 1e-6 of -1/e the series value is returned directly, since w+1, a factor
				// of Halley's denominator, approaches zero there; x = -1/e itself yields -1.
				if ((x + EI) < 1E-06) 
					return w;
			}
			else if (x < EI)
			{
				w = Lambert_SeriesZero(x);
			}
			else if (x > 2.718281828459045)
			{
				w = Lambert_SeriesLarge(x);
			}
			else
			{
				// Between 1/e and e no series is applied and 0.5 is the starting guess.
				w = 0.5;
			}
			return Lambert_Halley(x, w);
		}

		private static double Lambert_Halley(double x, double w0)
		{
			for (int i = 0; i < 250; i++)
			{
				double expw = Math.Exp(w0);
				double a = expw * w0 - x;
				// Halley's step for f(w) = w·e^w - x, with f' = (w+1)e^w and f'' = (w+2)e^w;
				// iteration stops when a step no longer changes w in double precision, and throws
				// after 250 steps without that.
				double w1 = w0 - a / ((w0 + 1) * expw - ((w0 + 2) / ((w0 + 1))*a / 2));   
				if (w1 == w0)
				{
					return w1;
				}
				w0 = w1;
			}
			throw new Exception("NonconvergenceException");
		}

		/// <summary>
		/// Taylor series
		/// </summary>
		private static double Lambert_SeriesZero(double x)
		{
			// Leading terms x - x² + 3/2·x³ - 8/3·x⁴ of the expansion of W about zero, used for
			// |x| below 1/e.
			return x - x * x + 1.5 * x * x * x - 8.0 / 3.0 * x * x * x * x;
		}

		private static double Lambert_SeriesSmall(double x)
		{
			double sig = Math.Sqrt(2 * (Math.E * x + 1));	
			// The expansion variable is 0 at x = -1/e, so the result there is -1, the value of W
			// at its branch point.
			return -1 + sig - sig * sig / 3 + 11.0 / 72.0 * sig * sig * sig - 43.0 / 540.0 * sig * sig * sig * sig;
		}

		private static double Lambert_SeriesLarge(double x)
		{
			double ln1 = Math.Log(x);
			double ln2 = Math.Log(ln1);
			// Asymptotic expansion in ln x and ln ln x; only called for x above e, where ln ln x
			// is positive.
			return ln1 - ln2 + ln2 / ln1 + ln2 * (ln2 - 2.0) / ln1 / ln1 / 2.0;
		}
	}
}
