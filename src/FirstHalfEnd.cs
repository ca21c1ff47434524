/*
 * Reuses FirstHalfStart's timed self-destruction unchanged and adds nothing of its own.
 */
using UnityEngine;

public class FirstHalfEnd : FirstHalfStart
{
}
