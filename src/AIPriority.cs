// AI的优先级
public enum AIPriority
{
    /// <summary>
    /// Values rise with urgency, from 0 for Low to 6 for Immediately.
    /// </summary>
    Low = 0,
    Medium = 1,
    High = 2,
    Higher = 3,
    Higheset = 4,
    HighesetHigher = 5,
    Immediately = 6,
}
