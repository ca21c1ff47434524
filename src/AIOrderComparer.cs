/*
 * Orders AIs by priority, then level, then ratio. All three are in descending order, so the
 * highest value sorts first.
 */
using System.Collections.Generic;
public class AIOrderComparer<T> : IComparer<AI<T>>
{
	public int Compare(AI<T> x, AI<T> y)
	{
		if (x == y)
		{
			return 0;
		}
		int order = x.priority.CompareTo(y.priority);
		if (order == 0)
		{
			order = x.level.CompareTo(y.level);
			if (order == 0)
			{
				order = x.ratio.CompareTo(y.ratio);
			}
		}
		// The result is negated so that a larger value sorts first. The same instance compares
		// equal at once.
		return -order;
	}
}
