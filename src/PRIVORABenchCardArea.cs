/*
 * Start is a coroutine that only waits until about 0.08 seconds of unscaled time have passed,
 * checking once at the end of each frame.
 */
using System.Collections;
using System.Collections.Generic;

using SimpleJson;

using LitJson;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORABenchCardArea : MonoBehaviour
{
    [HideInInspector]
    protected internal bool isFoldShow = true;

    IEnumerator Start()
    {
        float eTime = 0.0f;
        while (eTime <= 0.08f)
        {
            // Unscaled time keeps this wait moving even when Time.timeScale is 0.
            eTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
    }
}
