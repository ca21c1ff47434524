/*
 * Adds nothing to BreakThroughForwardAI; the empty constructor leaves all base behavior as is.
 */
using UnityEngine;

public class DribillingRunning : BreakThroughForwardAI
{
    public DribillingRunning()
    {
    }
}
