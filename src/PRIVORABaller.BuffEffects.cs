/*
 * Shows buff visual effects on a baller, plus a short render flash. CheckBuff loads a prefab named
 * by the buff's fxId and turns the buff's position code into one or two anchor transforms on
 * getBaller. It then either resets the timers of matching effects already under those anchors, or
 * puts new copies under them. For the streamerEffects spot it swaps the skin material instead.
 * Along the way it writes getBaller.SkillFXBigObj and lastFXPosition, and both methods are
 * coroutines that only run when started with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using LitJson;

public partial class PRIVORABaller : PRIVORACharacter
{
    /// <summary>
    /// Shows a buff's effect on getBaller: refreshes a matching effect already at this buff's
    /// spot, or else attaches new copies of the loaded prefab (or swaps the skin material for
    /// streamerEffects). Ends at once if either baller or the buff is null.
    /// </summary>
    public IEnumerator CheckBuff(PRIVORABaller giveBaller, PRIVORABaller getBaller, DFCBUFFWrapper buff, bool preInit = false)
    {
        if (giveBaller == null || getBaller == null)
        {
            yield break;
        }
        if (buff == null)
        {
            yield break;
        }
        // The fxId string does three jobs: it builds the asset path, it is compared as a string
        // against timers already shown, and it is turned back into an int for new copies. For
        // example, fxId 3012 loads ".../PRIVORABuff/3012".
        string resId = buff.buff.fxId.ToString();
        // A raw position value that matches none of the branches below ends up in the final else
        // branches, which use getBaller.transform.
        DFCFXPositionType fxPositionType = (DFCFXPositionType)(buff.buff.fxPosition);
        Transform fxParent = getBaller.transform;
        Transform secondFxParent = null;
        // Overwritten on every call, with null too when no prefab exists for this id.
        getBaller.SkillFXBigObj = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORABuff/" + resId);
        GameObject fxPrefab = getBaller.SkillFXBigObj;
        // Streamer buffs go on without a prefab. That is possible because their fxParent and
        // secondFxParent stay null, so Instantiate is never reached with a null prefab.
        if (!(fxPrefab == null) || fxPositionType == DFCFXPositionType.streamerEffects)
        {
            // Goes through an int cast first, so any fractional part of duration is dropped, for
            // example 2.7 becomes 2.
            float fxLifetime = (int)buff.buff.duration;
            if (preInit)
            {
                fxLifetime = 0f;
            }
            // Checked after the preInit override, so a 999 duration with preInit set becomes 0 and
            // still shows. Without preInit, a 999 buff gets neither a refresh nor a new effect.
            if ((int)fxLifetime == 999)
            {
                yield break;
            }
            bool refreshedShownFx = false;
            // The search for a shown effect uses the spot where this buff is attached on
            // getBaller.
            if (fxPositionType != DFCFXPositionType.NONO)
            {
                Transform searchParent = null;
                Transform secondSearchParent = null;
                // This chain mirrors the placement chain further down, so a new spot must be added
                // to both or refresh and placement will disagree.
                if (fxPositionType == DFCFXPositionType.bodyTranform)
                {
                    searchParent = getBaller.bodyTranform;
                }
                else if (fxPositionType == DFCFXPositionType.currentPosition)
                {
                    searchParent = getBaller.transform;
                }
                else if (fxPositionType == DFCFXPositionType.headTranform)
                {
                    searchParent = getBaller.headTranform;
                }
                else if (fxPositionType == DFCFXPositionType.leftFootTransform)
                {
                    searchParent = getBaller.leftFootTransform;
                }
                else if (fxPositionType == DFCFXPositionType.leftHandTransform)
                {
                    searchParent = getBaller.leftHandTransform;
                }
                else if (fxPositionType == DFCFXPositionType.leftLowLegTranform)
                {
                    searchParent = getBaller.leftLowLegTranform;
                }
                else if (fxPositionType == DFCFXPositionType.pelvis)
                {
                    searchParent = getBaller.pelvis;
                }
                else if (fxPositionType == DFCFXPositionType.rightFootTransform)
                {
                    searchParent = getBaller.rightFootTransform;
                }
                else if (fxPositionType == DFCFXPositionType.rightHandTransform)
                {
                    searchParent = getBaller.rightHandTransform;
                }
                else if (fxPositionType == DFCFXPositionType.rightLowLegTranform)
                {
                    searchParent = getBaller.rightLowLegTranform;
                }
                else if (fxPositionType == DFCFXPositionType.mouth)
                {
                    searchParent = getBaller.ballMouthranform;
                }
                else if (fxPositionType == DFCFXPositionType.bothHandTransform)
                {
                    searchParent = getBaller.leftHandTransform;
                    secondSearchParent = getBaller.rightHandTransform;
                }
                else if (fxPositionType == DFCFXPositionType.bothFootTransform)
                {
                    searchParent = getBaller.leftFootTransform;
                    secondSearchParent = getBaller.rightFootTransform;
                }
                else if (fxPositionType == DFCFXPositionType.bothLowLegTransform)
                {
                    searchParent = getBaller.leftLowLegTranform;
                    secondSearchParent = getBaller.rightLowLegTranform;
                }
                else if (fxPositionType == DFCFXPositionType.streamerEffects)
                {
                    // Streamer buffs never find a shown effect, so the material swap below runs on
                    // every call.
                    searchParent = null;
                    secondSearchParent = null;
                }
                else
                {
                    searchParent = getBaller.transform;
                }
                // A null bone transform on getBaller skips the search for that anchor.
                if (searchParent != null)
                {
                    // The count is read once. The guard inside the loop skips any index past the
                    // live child count.
                    int childCount = searchParent.childCount;
                    for (int i = 0; i < childCount; i++)
                    {
                        if (i >= searchParent.childCount)
                        {
                            continue;
                        }
                        Transform child = searchParent.GetChild(i);
                        // Only direct children of the anchor are examined, and the tag and the
                        // timer must both sit on that same child object.
                        if (!(child != null) || !child.CompareTag(Buff_Skill_Tag))
                        {
                            continue;
                        }
                        DFCFXAutoTime shownFxTimer = child.GetComponent<DFCFXAutoTime>();
                        if (!(shownFxTimer != null) || !shownFxTimer.fxId.ToString().Equals(resId))
                        {
                            continue;
                        }
                        // There is no break, so every matching child gets its timer reset, not
                        // just the first.
                        refreshedShownFx = true;
                        shownFxTimer.exeTime = fxLifetime;
                        shownFxTimer.currentElapsedTime = 0f;
                    }
                }
                // On the second point of a paired spot, a tagged child with the same fxId gets
                // its timer reset too.
                if (secondSearchParent != null)
                {
                    int secondChildCount = secondSearchParent.childCount;
                    for (int j = 0; j < secondChildCount; j++)
                    {
                        if (j >= secondSearchParent.childCount)
                        {
                            continue;
                        }
                        Transform secondChild = secondSearchParent.GetChild(j);
                        if (secondChild != null && secondChild.CompareTag(Buff_Skill_Tag))
                        {
                            DFCFXAutoTime secondShownFxTimer = secondChild.GetComponent<DFCFXAutoTime>();
                            if (secondShownFxTimer != null && secondShownFxTimer.fxId.ToString().Equals(resId))
                            {
                                secondShownFxTimer.exeTime = fxLifetime;
                                secondShownFxTimer.currentElapsedTime = 0f;
                            }
                        }
                    }
                }
            }
            // Only matches under the first anchor end the coroutine. If only the second anchor had
            // a match, that effect is reset and new copies are still created on both anchors.
            if (refreshedShownFx)
            {
                yield break;
            }
            if (fxPositionType == DFCFXPositionType.bodyTranform)
            {
                fxParent = getBaller.bodyTranform;
            }
            else if (fxPositionType == DFCFXPositionType.currentPosition)
            {
                fxParent = getBaller.transform;
            }
            else if (fxPositionType == DFCFXPositionType.headTranform)
            {
                fxParent = getBaller.headTranform;
            }
            else if (fxPositionType == DFCFXPositionType.leftFootTransform)
            {
                fxParent = getBaller.leftFootTransform;
            }
            else if (fxPositionType == DFCFXPositionType.leftHandTransform)
            {
                fxParent = getBaller.leftHandTransform;
            }
            else if (fxPositionType == DFCFXPositionType.leftLowLegTranform)
            {
                fxParent = getBaller.leftLowLegTranform;
            }
            else if (fxPositionType == DFCFXPositionType.pelvis)
            {
                fxParent = getBaller.pelvis;
            }
            else if (fxPositionType == DFCFXPositionType.rightFootTransform)
            {
                fxParent = getBaller.rightFootTransform;
            }
            else if (fxPositionType == DFCFXPositionType.rightHandTransform)
            {
                fxParent = getBaller.rightHandTransform;
            }
            else if (fxPositionType == DFCFXPositionType.rightLowLegTranform)
            {
                fxParent = getBaller.rightLowLegTranform;
            }
            else if (fxPositionType == DFCFXPositionType.mouth)
            {
                fxParent = getBaller.ballMouthranform;
            }
            else if (fxPositionType == DFCFXPositionType.bothHandTransform)
            {
                fxParent = getBaller.leftHandTransform;
                secondFxParent = getBaller.rightHandTransform;
            }
            else if (fxPositionType == DFCFXPositionType.bothFootTransform)
            {
                fxParent = getBaller.leftFootTransform;
                secondFxParent = getBaller.rightFootTransform;
            }
            else if (fxPositionType == DFCFXPositionType.bothLowLegTransform)
            {
                fxParent = getBaller.leftLowLegTranform;
                secondFxParent = getBaller.rightLowLegTranform;
            }
            else if (fxPositionType == DFCFXPositionType.streamerEffects)
            {
                fxParent = null;
                secondFxParent = null;
                // The material path is the fxId string itself. The 5-second argument is fixed and
                // does not depend on fxLifetime.
                string materialPath = resId.ToString();
                getBaller.changeSkinnedMeshMaterial(materialPath, 5f);
            }
            else
            {
                fxParent = getBaller.transform;
            }
            // This spot is remembered here as the last effect spot.
            lastFXPosition = fxPositionType;
            // Null here for streamer buffs, or when the chosen bone transform on getBaller is
            // missing.
            if (fxParent != null)
            {
                GameObject fxCopy = UnityEngine.Object.Instantiate(fxPrefab);
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the anchor instead of its world pose.
                fxCopy.transform.SetParent(fxParent, false);
                DFCFXAutoTime copyTimer = fxCopy.transform.PRIVORAGetAnyComponent<DFCFXAutoTime>();
                if (copyTimer)
                {
                    // Setting fxId lets later calls recognise this copy by string comparison. The
                    // search only finds it if the copy's root carries Buff_Skill_Tag and the
                    // DFCFXAutoTime component, and this method sets neither of those on the root.
                    copyTimer.fxId = Convert.ToInt32(resId);
                    copyTimer.exeTime = fxLifetime;
                    copyTimer.currentElapsedTime = 0f;
                    // Only the first copy is re-activated here. The second copy below has no such
                    // step.
                    if (!copyTimer.gameObject.activeSelf)
                    {
                        copyTimer.gameObject.SetActive(value: true);
                    }
                    // Called after fxId, exeTime and the elapsed time are set, so the timer starts
                    // from these values.
                    copyTimer.Init_Start();
                }
            }
            if (secondFxParent != null)
            {
                GameObject secondFxCopy = UnityEngine.Object.Instantiate(fxPrefab);
                secondFxCopy.transform.SetParent(secondFxParent, false);
                DFCFXAutoTime secondCopyTimer = secondFxCopy.transform.PRIVORAGetAnyComponent<DFCFXAutoTime>();
                if (secondCopyTimer)
                {
                    secondCopyTimer.fxId = Convert.ToInt32(resId);
                    secondCopyTimer.exeTime = fxLifetime;
                    secondCopyTimer.currentElapsedTime = 0f;
                    secondCopyTimer.Init_Start();
                }
            }
        }
    }

    /// <summary>
    /// Turns flashRender on, waits 0.1 seconds, then turns it off. flashRender must be assigned
    /// before the coroutine is started.
    /// </summary>
    private IEnumerator copyFlash()
    {
        this.flashRender.enabled = true;
        yield return new WaitForSeconds(0.1f);
        this.flashRender.enabled = false;
    }
}
