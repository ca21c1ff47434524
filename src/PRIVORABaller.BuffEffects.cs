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
        string resId = buff.buff.fxId.ToString();
        DFCFXPositionType dFCFXPositionType = (DFCFXPositionType)(buff.buff.fxPosition);
        Transform parent = getBaller.transform;
        Transform parent2 = null;
        getBaller.SkillFXBigObj = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORABuff/" + resId);
        GameObject skillFXBigObj = getBaller.SkillFXBigObj;
        // A missing prefab only goes on for streamerEffects, which swaps a material and needs no
        // prefab. Any other position ends here with nothing shown.
        if (!(skillFXBigObj == null) || dFCFXPositionType == DFCFXPositionType.streamerEffects)
        {
            // The duration is cut to an int before it becomes the float lifetime, so 2.7 turns
            // into 2.
            float num = (int)buff.buff.duration;
            // With preInit the lifetime is 0, and that value is also what a matching shown effect
            // is refreshed to.
            if (preInit)
            {
                num = 0f;
            }
            // A duration of 999 shows nothing at all: no refresh, no new copy, and lastFXPosition
            // is left as it was.
            if ((int)num == 999)
            {
                yield break;
            }
            bool flag = false;
            // The search for a shown effect uses the spot where this buff is attached on
            // getBaller.
            if (dFCFXPositionType != DFCFXPositionType.NONO)
            {
                Transform transform = null;
                Transform transform2 = null;
                if (dFCFXPositionType == DFCFXPositionType.bodyTranform)
                {
                    transform = getBaller.bodyTranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.currentPosition)
                {
                    transform = getBaller.transform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.headTranform)
                {
                    transform = getBaller.headTranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.leftFootTransform)
                {
                    transform = getBaller.leftFootTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.leftHandTransform)
                {
                    transform = getBaller.leftHandTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.leftLowLegTranform)
                {
                    transform = getBaller.leftLowLegTranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.pelvis)
                {
                    transform = getBaller.pelvis;
                }
                else if (dFCFXPositionType == DFCFXPositionType.rightFootTransform)
                {
                    transform = getBaller.rightFootTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.rightHandTransform)
                {
                    transform = getBaller.rightHandTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.rightLowLegTranform)
                {
                    transform = getBaller.rightLowLegTranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.mouth)
                {
                    transform = getBaller.ballMouthranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.bothHandTransform)
                {
                    transform = getBaller.leftHandTransform;
                    transform2 = getBaller.rightHandTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.bothFootTransform)
                {
                    transform = getBaller.leftFootTransform;
                    transform2 = getBaller.rightFootTransform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.bothLowLegTransform)
                {
                    transform = getBaller.leftLowLegTranform;
                    transform2 = getBaller.rightLowLegTranform;
                }
                else if (dFCFXPositionType == DFCFXPositionType.streamerEffects)
                {
                    transform = null;
                    transform2 = null;
                }
                else
                {
                    transform = getBaller.transform;
                }
                // Tagged children with the same fxId get their timer reset instead of a duplicate
                // being made. Every match is reset, not just the first one.
                if (transform != null)
                {
                    // The count is taken once, and the index check guards against the child list
                    // shrinking during the loop.
                    int childCount = transform.childCount;
                    for (int i = 0; i < childCount; i++)
                    {
                        if (i >= transform.childCount)
                        {
                            continue;
                        }
                        Transform child = transform.GetChild(i);
                        if (!(child != null) || !child.CompareTag(Buff_Skill_Tag))
                        {
                            continue;
                        }
                        DFCFXAutoTime component = child.GetComponent<DFCFXAutoTime>();
                        if (!(component != null) || !component.fxId.ToString().Equals(resId))
                        {
                            continue;
                        }
                        flag = true;
                        component.exeTime = num;
                        component.currentElapsedTime = 0f;
                    }
                }
                // On the second point of a paired spot, a tagged child with the same fxId gets
                // its timer reset too.
                if (transform2 != null)
                {
                    int childCount2 = transform2.childCount;
                    for (int j = 0; j < childCount2; j++)
                    {
                        if (j >= transform2.childCount)
                        {
                            continue;
                        }
                        Transform child2 = transform2.GetChild(j);
                        if (child2 != null && child2.CompareTag(Buff_Skill_Tag))
                        {
                            DFCFXAutoTime component2 = child2.GetComponent<DFCFXAutoTime>();
                            if (component2 != null && component2.fxId.ToString().Equals(resId))
                            {
                                component2.exeTime = num;
                                component2.currentElapsedTime = 0f;
                            }
                        }
                    }
                }
            }
            // If a match was refreshed, the buff is already shown, so no new copy is made.
            if (flag)
            {
                yield break;
            }
            if (dFCFXPositionType == DFCFXPositionType.bodyTranform)
            {
                parent = getBaller.bodyTranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.currentPosition)
            {
                parent = getBaller.transform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.headTranform)
            {
                parent = getBaller.headTranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.leftFootTransform)
            {
                parent = getBaller.leftFootTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.leftHandTransform)
            {
                parent = getBaller.leftHandTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.leftLowLegTranform)
            {
                parent = getBaller.leftLowLegTranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.pelvis)
            {
                parent = getBaller.pelvis;
            }
            else if (dFCFXPositionType == DFCFXPositionType.rightFootTransform)
            {
                parent = getBaller.rightFootTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.rightHandTransform)
            {
                parent = getBaller.rightHandTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.rightLowLegTranform)
            {
                parent = getBaller.rightLowLegTranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.mouth)
            {
                parent = getBaller.ballMouthranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.bothHandTransform)
            {
                parent = getBaller.leftHandTransform;
                parent2 = getBaller.rightHandTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.bothFootTransform)
            {
                parent = getBaller.leftFootTransform;
                parent2 = getBaller.rightFootTransform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.bothLowLegTransform)
            {
                parent = getBaller.leftLowLegTranform;
                parent2 = getBaller.rightLowLegTranform;
            }
            else if (dFCFXPositionType == DFCFXPositionType.streamerEffects)
            {
                // streamerEffects attaches nothing and instead swaps the skinned mesh material,
                // keyed by the effect id, with 5f passed as the second argument.
                parent = null;
                parent2 = null;
                string tag = resId.ToString();
                getBaller.changeSkinnedMeshMaterial(tag, 5f);
            }
            else
            {
                parent = getBaller.transform;
            }
            // This spot is remembered here as the last effect spot.
            lastFXPosition = dFCFXPositionType;
            if (parent != null)
            {
                // SetParent with false keeps the prefab's local offsets, so the copy sits relative
                // to the body point.
                GameObject gameObject = UnityEngine.Object.Instantiate(skillFXBigObj);
                gameObject.transform.SetParent(parent, false);
                DFCFXAutoTime dFCFXAutoTime = gameObject.transform.PRIVORAGetAnyComponent<DFCFXAutoTime>();
                if ((bool)dFCFXAutoTime)
                {
                    // resId came from an int, so it converts back cleanly. The fxId is what later
                    // calls compare when deciding to refresh.
                    dFCFXAutoTime.fxId = Convert.ToInt32(resId);
                    dFCFXAutoTime.exeTime = num;
                    dFCFXAutoTime.currentElapsedTime = 0f;
                    // Only the first copy is forced active before Init_Start; the copy on the
                    // second point is started as it comes.
                    if (!dFCFXAutoTime.gameObject.activeSelf)
                    {
                        dFCFXAutoTime.gameObject.SetActive(value: true);
                    }
                    dFCFXAutoTime.Init_Start();
                }
            }
            if (parent2 != null)
            {
                GameObject gameObject2 = UnityEngine.Object.Instantiate(skillFXBigObj);
                gameObject2.transform.SetParent(parent2, false);
                DFCFXAutoTime dFCFXAutoTime2 = gameObject2.transform.PRIVORAGetAnyComponent<DFCFXAutoTime>();
                if ((bool)dFCFXAutoTime2)
                {
                    dFCFXAutoTime2.fxId = Convert.ToInt32(resId);
                    dFCFXAutoTime2.exeTime = num;
                    dFCFXAutoTime2.currentElapsedTime = 0f;
                    dFCFXAutoTime2.Init_Start();
                }
            }
        }
    }

    /// <summary>
    /// Shows the flash renderer for 0.1 seconds, then hides it again. It must run as a coroutine
    /// for the wait to happen.
    /// </summary>
    private IEnumerator copyFlash()
    {
        this.flashRender.enabled = true;
        yield return new WaitForSeconds(0.1f);
        this.flashRender.enabled = false;
    }
}
