/*
 * Test scene script that stages one interference. After 0.2 s the current baller plays the
 * interference animation on layer 1. If it touches the last holding baller within the hit time, a
 * second coroutine plays the by-interference reaction on that baller. Each coroutine turns layer 1
 * on and sets EntryEmpty before its parameter, then undoes those steps. Two seconds after the
 * current baller's animation ends, the scene reloads so the test repeats.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BreakThroughInterferenceAITest : MonoBehaviour
{
    [SerializeField]
    public Baller currentBaller_;

    [SerializeField]
    public Baller lastHoldingBaller_;

    [SerializeField]
    public Transform target;

    AnimatorParam interference = AnimatorParam.Interference;
    AnimatorParam byInterference = AnimatorParam.ByInterference;

    void Start()
    {
        StartCoroutine(executeCurrentBaller(currentBaller_));
    }

    IEnumerator executeCurrentBaller(Baller currentBaller)
    {
        yield return new WaitForSeconds(0.2f);

        currentBaller.animator.SetBool("EntryEmpty", true);
        currentBaller.animator.SetLayerWeight(1, 1);
        currentBaller.animator.SetFloat(interference.paramName, interference.startParamValue);

        var t = Time.time;
        var isColliding = false;
        // Collision is polled once per physics step for as long as the interference hit lasts.
        while((Time.time - t) < interference.hitTime)
        {
            // The flag keeps the reaction to one start per run, even if contact lasts several
            // steps.
            if (!isColliding && currentBaller.isColliding(lastHoldingBaller_))
            {
                isColliding = true;
                StartCoroutine(executeOtherBaller(currentBaller_, lastHoldingBaller_));
            }
            yield return new WaitForFixedUpdate();
        }



        yield return new WaitForSeconds(0.1f);
        currentBaller.animator.SetFloat(interference.paramName, -1);
        currentBaller.animator.SetLayerWeight(1, 0);
        currentBaller.animator.SetBool("EntryEmpty", false);

        yield return new WaitForSeconds(2);

        Application.LoadLevel(Application.loadedLevelName);
    }

    IEnumerator executeOtherBaller(Baller interferenceBaller, Baller byInterferenceBaller)
    {
        // The target's forward amount drops to 80 percent, damped over 0.03 s.
        var v = (byInterferenceBaller.animator.GetFloat("ForwardAmount") * 0.8f);
        byInterferenceBaller.animator.SetFloat("ForwardAmount", v, 0.03f, GM.current.deltaTime);
        byInterferenceBaller.animator.SetBool("EntryEmpty", true);
        byInterferenceBaller.animator.SetLayerWeight(1, 1);
        var v1 = byInterferenceBaller.transform.InverseTransformPoint(interferenceBaller.transform.position);
        // OPLeg is 1 when the interferer is at negative local x of the target, otherwise -1.
        byInterferenceBaller.animator.SetFloat("OPLeg", v1.x < 0 ? 1f : -1f);
        byInterferenceBaller.animator.SetFloat(byInterference.paramName, byInterference.startParamValue);

        yield return new WaitForSeconds(byInterference.hitTime);

        byInterferenceBaller.animator.SetFloat(byInterference.paramName, byInterference.endParamValue);
        byInterferenceBaller.animator.SetLayerWeight(1, 0);
        byInterferenceBaller.animator.SetBool("EntryEmpty", false);
    }
}
