/*
 * Base for guide scenes that act out one step on a baby model: exeAnimator waits waitTime, plays
 * an optional voice, sets an animator bool, applies face blend shapes, holds for actionTime, then
 * clears the bool and restores the faces of entry id 10. Both waits count unscaled time, so they
 * advance even when the time scale is 0.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class GuideMatch : GuideChangJing
{
    /// <summary>
    /// Elapsed-time counter shared by both waits; it is reset to 0 after each so the next wait
    /// starts from zero.
    /// </summary>
    private float sec;

    protected override IEnumerator exeAnimator(string actionId, float actionTime, float waitTime, BabyFace babyFace, string voice = "")
    {
        yield return new WaitForEndOfFrame();

        if (waitTime > 0)
        {
            // Runs until sec passes waitTime; e.g. waitTime 2 at about 0.0167 s per frame takes
            // roughly 120 frames.
            while (sec <= waitTime * 1)
            {
                sec = sec + Time.unscaledDeltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        if (voice != "") CMM.current.PlaySoundEffectBaby(voice);
        sec = 0;

        // An actionId of "0" means no animator parameter is toggled.
        if (actionId != "0") babydress.SetBool(actionId, true);

        // 放表情
        int[] blendShapes = new int[] { babyFace.face1, babyFace.face2, babyFace.face3, babyFace.face4,
                babyFace.face5, babyFace.face6, babyFace.face7, babyFace.face8, babyFace.face9,
                babyFace.face10, babyFace.face11, babyFace.face12};
        // face1 to face12 map to blend shape indices 0 to 11; zero entries are skipped and keep
        // their current weight.
        for (int i = 0; i < blendShapes.Length; ++i)
        {
            var face = blendShapes[i];
            if (face != 0)
            {
                if (faceRenderer_ != null)
                {
                    faceRenderer_.SetBlendShapeWeight(i, face);
                }
            }
        }

        while (sec <= actionTime * 1)
        {
            sec = sec + Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        sec = 0;
        if (actionId != "0") babydress.SetBool(actionId, false);
        // 恢复表情
        var orginal = babyFace_.FirstOrDefault(a => a.id == 10);
        if(orginal != null)
        {
            blendShapes = new int[] { orginal.face1, orginal.face2, orginal.face3, orginal.face4,
            orginal.face5, orginal.face6, orginal.face7, orginal.face8, orginal.face9,
            orginal.face10, orginal.face11, orginal.face12};
            for (int i = 0; i < blendShapes.Length; ++i)
            {
                var face = blendShapes[i];
                faceRenderer_.SetBlendShapeWeight(i, face);
            }
        }

        openCloseEyes = true;
        yield return new WaitForEndOfFrame();
    }
}
