/*
 * Attaches buff visual effects to a Baller's bones and drives a short render flash, both as Unity
 * coroutines. The buff routine loads an effect prefab by the buff's fxId and picks one or two bone
 * transforms from the buff's position type. It first searches the bones recorded by the previous
 * call for a matching tagged effect and refreshes its timer instead of spawning a duplicate.
 * Otherwise it pops instances from the shared object pool, or swaps the skin material for the
 * streamer position type. The position it used is stored in lastFXPosition so the next call knows
 * where to search.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;

public partial class Baller : Character
{
	


	/// <summary>
	/// The body contains only yield break statements, so all its work runs on the first MoveNext;
	/// starting it as a coroutine adds no frame delay. A null giver, receiver or buff ends it with
	/// no effect.
	/// </summary>
	public IEnumerator giveBuffEffectWait (Baller giveBaller, Baller getBaller, BUFFWrapper buff, bool preInit = false)
	{
		if (null == giveBaller || null == getBaller) 
		{
			yield break;
		}
		if (null == buff) 
		{
			yield break;
		}
		var fxID = buff.buff.fxId.ToString ();
		var fxposition = (FXPositionType)buff.buff.fxPosition;
		Transform fxParent = getBaller.transform;
		Transform secondFxParent = null;
		// The loaded prefab is also stored on getBaller.SkillFXBigObj, so it is overwritten even
		// when the method later exits early.
		getBaller.SkillFXBigObj = ZalsaRexManager.loadAsset<GameObject> ("Prefabs/Skill_Effect/NewSkill/Buff/" + fxID);
		GameObject skillFXbigObj = getBaller.SkillFXBigObj;
		// The streamer position type may continue without a prefab because it changes a material
		// rather than spawning an object.
		if (null == skillFXbigObj && fxposition != FXPositionType.streamerEffects)
		{
			yield break;
		}
		// Casting to int before float drops any fraction, so a duration of 3.7 becomes 3.
		var exetime = (float)(int)(buff.buff.duration);
		if (preInit) 
		{
			exetime = 0f;
		}
		// Runs after the preInit override, so with preInit the duration is 0 and this check never
		// matches.
		if ((int)exetime == 999) {
			yield break;
		}
		bool hasSameBuff = false;
		// Only in the runasserver state is the effect sent to the other side, as a '#'-joined
		// string such as "1203#2#5.0" built from fxId, position index and duration.
		if (GM.current.playerClub.pvpState == "runasserver") {
			int pos = (int)(fxposition);
			string syndata = fxID + "#" + pos + "#" + exetime;
			getBaller.dosyncbuffeffect (syndata);
		}
		// lastFXPosition is read from this instance, while the bones searched belong to getBaller.
		var lastPosition = lastFXPosition;
		if (lastPosition != FXPositionType.NONO) {
			Transform lastFloder = null;
			Transform lastFloder2 = null;

			if (lastPosition == FXPositionType.bodyTranform) {
				lastFloder = getBaller.bodyTranform;
			} else if (lastPosition == FXPositionType.currentPosition) {
				lastFloder = getBaller.transform;
			} else if (lastPosition == FXPositionType.headTranform) {
				lastFloder = getBaller.headTranform;
			} else if (lastPosition == FXPositionType.leftFootTransform) {
				lastFloder = getBaller.leftFootTransform;
			} else if (lastPosition == FXPositionType.leftHandTransform) {
				lastFloder = getBaller.leftHandTransform;
			} else if (lastPosition == FXPositionType.leftLowLegTranform) {
				lastFloder = getBaller.leftLowLegTranform;
			} else if (lastPosition == FXPositionType.pelvis) {
				lastFloder = getBaller.pelvis;
			} else if (lastPosition == FXPositionType.rightFootTransform) {
				lastFloder = getBaller.rightFootTransform;
			} else if (lastPosition == FXPositionType.rightHandTransform) {
				lastFloder = getBaller.rightHandTransform;
			} else if (lastPosition == FXPositionType.rightLowLegTranform) {
				lastFloder = getBaller.rightLowLegTranform;
			} else if (lastPosition == FXPositionType.mouth) {
				lastFloder = getBaller.ballMouthranform;
			}
			else if (lastPosition == FXPositionType.bothHandTransform) {
				lastFloder = getBaller.leftHandTransform;
				lastFloder2 = getBaller.rightHandTransform;
			}else if (lastPosition == FXPositionType.bothFootTransform) {
				lastFloder = getBaller.leftFootTransform;
				lastFloder2 = getBaller.rightFootTransform;
			}else if (lastPosition == FXPositionType.bothLowLegTransform) {
				lastFloder = getBaller.leftLowLegTranform;
				lastFloder2 = getBaller.rightLowLegTranform;
			}else if (lastPosition == FXPositionType.streamerEffects) {
				lastFloder = null;
				lastFloder2=null;
			}
			else {
				lastFloder = getBaller.transform;
			}
			if (null != lastFloder) {
				// ilen is fixed at the start, so the inner check stops GetChild going out of range
				// if children are removed during the loop.
				for (int i = 0, ilen = lastFloder.childCount; i < ilen; i++) {
					if (i < lastFloder.childCount) {
						Transform childrenTransform = lastFloder.GetChild (i);
						if (null != childrenTransform && childrenTransform.CompareTag (Buff_Skill_Tag)) {
							var tempEffect = childrenTransform.GetComponent<CCFXAutoTime> ();
							// A live effect with the same fxId gets its duration reset and elapsed
							// time zeroed, which extends the buff instead of stacking a second
							// copy.
							if (null != tempEffect && tempEffect.fxId.ToString ().Equals(fxID)) {
								hasSameBuff = true;
								tempEffect.exeTime = exetime;
								tempEffect.currentElapsedTime = 0;
							}
						}
					}
				}
			}
			// On the second bone every tagged child is deactivated whatever its fxId; no timer
			// refresh happens there.
			if (null != lastFloder2) {
				for (int i = 0, ilen = lastFloder2.childCount; i < ilen; i++) {
					if (i < lastFloder2.childCount) {
						Transform childrenTransform = lastFloder2.GetChild(i);
						if (null != childrenTransform && childrenTransform.CompareTag (Buff_Skill_Tag)) {
							childrenTransform.gameObject.SetActive(false);
						}
					}
				}
			}
		}
		// Refreshing an existing effect ends the routine, so nothing is spawned and lastFXPosition
		// stays unchanged.
		if (hasSameBuff) {
			yield break;
		}

		if (fxposition == FXPositionType.bodyTranform) {
			fxParent = getBaller.bodyTranform;
		} else if (fxposition == FXPositionType.currentPosition) {
			fxParent = getBaller.transform;
		} else if (fxposition == FXPositionType.headTranform) {
			fxParent = getBaller.headTranform;
		} else if (fxposition == FXPositionType.leftFootTransform) {
			fxParent = getBaller.leftFootTransform;
		} else if (fxposition == FXPositionType.leftHandTransform) {
			fxParent = getBaller.leftHandTransform;
		} else if (fxposition == FXPositionType.leftLowLegTranform) {
			fxParent = getBaller.leftLowLegTranform;
		} else if (fxposition == FXPositionType.pelvis) {
			fxParent = getBaller.pelvis;
		} else if (fxposition == FXPositionType.rightFootTransform) {
			fxParent = getBaller.rightFootTransform;
		} else if (fxposition == FXPositionType.rightHandTransform) {
			fxParent = getBaller.rightHandTransform;
		} else if (fxposition == FXPositionType.rightLowLegTranform) {
			fxParent = getBaller.rightLowLegTranform;
		} else if (fxposition == FXPositionType.mouth) {
			fxParent = getBaller.ballMouthranform;
		}

		else if (fxposition == FXPositionType.bothHandTransform) {
			fxParent = getBaller.leftHandTransform;
			secondFxParent = getBaller.rightHandTransform;
		}else if (fxposition == FXPositionType.bothFootTransform) {
			fxParent = getBaller.leftFootTransform;
			secondFxParent = getBaller.rightFootTransform;
		}else if (fxposition == FXPositionType.bothLowLegTransform) {
			fxParent = getBaller.leftLowLegTranform;
			secondFxParent = getBaller.rightLowLegTranform;
		} else if (fxposition == FXPositionType.streamerEffects) // 表示换肤buff，fxId = 皮肤id
		{
			fxParent = null;
			secondFxParent = null;
			// 换肤
			var skinId = fxID.ToString();
			getBaller.changeSkinnedMeshMaterial (skinId,5);
		}
		else {
			fxParent = getBaller.transform;
		}
		// Recorded before spawning so the next call searches the bones chosen here.
		lastFXPosition = fxposition;
		if (fxParent != null) {
			// The pool key is the prefab name with "(Clone)" appended; fxID came from an int, so
			// Convert.ToInt32 turns it back into the same number.
			CCFXAutoTime tempAtotimer = GM.current.objectPool.pop (fxID + "(Clone)", skillFXbigObj, fxParent).transform.GetAnyComponent<CCFXAutoTime>();
			if (null != tempAtotimer) {
				tempAtotimer.fxId = System.Convert.ToInt32 (fxID);
				tempAtotimer.exeTime = exetime;
				tempAtotimer.currentElapsedTime = 0f;
				if (!tempAtotimer.gameObject.activeSelf) {
					tempAtotimer.gameObject.SetActive (true);
				}
				// Init_Start runs after exeTime and currentElapsedTime are set, so it starts with
				// the new duration.
				tempAtotimer.Init_Start ();

			}

		}
		if (null != secondFxParent) {
			// The mirrored instance gets the same fxId and duration but is not explicitly
			// activated.
			CCFXAutoTime tempAtotimer2 = GM.current.objectPool.pop (fxID + "(Clone)", skillFXbigObj, secondFxParent).transform.GetAnyComponent<CCFXAutoTime>();
			if (null != tempAtotimer2) {
				tempAtotimer2.fxId = System.Convert.ToInt32 (fxID);
				tempAtotimer2.exeTime = exetime;
				tempAtotimer2.currentElapsedTime = 0f;
				tempAtotimer2.Init_Start ();

			}
		}
	}

	/// <summary>
	/// Shows flashRender for 0.1 seconds of scaled time and then hides it; it has to be started
	/// with StartCoroutine for the wait to take effect.
	/// </summary>
	public IEnumerator flashEffect ()
	{
		flashRender.enabled = true;
		yield return new WaitForSeconds (.1f);
		flashRender.enabled = false;


	}

}
