using IFix;
using UnityEngine;

/// <summary>
/// Adds nothing to PRIVORAFirstHalfStart, so it behaves exactly like that class under its own type
/// name.
/// </summary>
public class PRIVORAFirstHalfEnd : PRIVORAFirstHalfStart
{
}
