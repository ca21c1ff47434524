/*
 * Start only waits until just over 0.08 seconds of unscaled time have passed, checking once per
 * frame, then ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BenchCardArea : MonoBehaviour
{
    [HideInInspector]
    protected internal bool isFoldShow = true;

    private GoldenAwardsTeam goldenAwardsTeam_;

    private IEnumerator Start()
    {
        var time = 0f;
        while (time <= 0.08f)
        {
            // Unscaled time keeps the wait advancing even when Time.timeScale is zero.
            time += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    private void Update()
    {
    }
}
