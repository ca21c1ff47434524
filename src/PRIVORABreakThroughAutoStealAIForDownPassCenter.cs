using UnityEngine;

/// <summary>
/// AI for center downPass steal
/// </summary>
public class PRIVORABreakThroughAutoStealAIForDownPassCenter : PRIVORABreakThroughAutoStealAI
{
    public PRIVORABreakThroughAutoStealAIForDownPassCenter() : base()
    {
        // Keeps the same think time limit of 1 as the base auto steal.
        this.LastThinkTimeLimit = 1;
    }
}
