/*
 * Keeps uGUI children ordered and culled around 3D effects: while enabled, a coroutine runs a
 * pass, waits for end of frame and then 0.04 seconds, choosing PRIVORA or standard marker
 * components by CMM.current.currentServerType. Each pass moves mask children that must not sit
 * above the top guide line down to that line's sibling index, then finds the last child whose mask
 * has hideBackward. Only when that index changed since the previous pass are the unmarked children
 * before it deactivated and the rest activated. OnDisable or stopUGUI3DZAxle ends the loop after
 * its current pass.
 */
using UnityEngine;
using System.Collections;

public class CMuGUI3DZAxleManager : MonoBehaviour {
	/// <summary>
	/// 引导线TOP
	/// <para>显隐色块会判断，
	/// 如果显示的色块是displayUponTopLine为false则置于该GameObject之后
	/// 反之则不修改顺序</para>
	/// </summary>
	[HideInInspector]
	public Transform lineTopTrans = null;

	private bool isRun_ = false;

	void OnEnable() {
		startHideOrShowFXs();
	}

	void OnDisable() {
		stopHideOrShowFXs();
	}

    private float interval_ = 0.04f;
    /// <summary>
    /// Mask index applied in the previous pass, -1 for none; activation is rewritten only when the
    /// new index differs, so passes with an equal index leave child states as they are.
    /// </summary>
    int lastMaxMask = -1;

	private void startHideOrShowFXs() {
		isRun_ = true;
		// isRun_ is set before starting so the loop's first check passes.
		StartCoroutine(hideOrShowFXs());
	}

	private void stopHideOrShowFXs() {
		isRun_ = false;
	}

	/// <summary>
	/// 关闭ugui 3D越位管理。
	/// </summary>
	public void stopUGUI3DZAxle() {
		stopHideOrShowFXs();
	}

	private IEnumerator hideOrShowFXs() {
		while (isRun_) {
			if (CMM.current.currentServerType == CMServerType.PRIVORA) {
				yield return StartCoroutine(DFCrealHideOrShowFXs());
			} else {
				yield return StartCoroutine(realHideOrShowFXs());
			}
			yield return new WaitForSeconds(interval_);
		}
	}

	private IEnumerator DFCrealHideOrShowFXs() {
		int childCount = transform.childCount;
		int maxMask = -1;
		bool isFirstMask = false;

		// 重定顺序
		for (int i = 0; i < childCount; i++) {
			var maskBehaviour = transform.GetChild(i).GetComponent<PRIVORAMaskBehaviour>();
			// Moving the child to the line's index pushes the line and the children after it up by
			// one, so the line ends up above the child.
			if (null != maskBehaviour && null != CMM.current.ui.lineTopTrans && !maskBehaviour.displayUponTopLine) {
				int lineSiblingIndex = CMM.current.ui.lineTopTrans.GetSiblingIndex();
				if (maskBehaviour.transform.GetSiblingIndex() > lineSiblingIndex) {
					maskBehaviour.transform.SetSiblingIndex(lineSiblingIndex);
				}
			}
		}

		// 重定隐藏
		for (int i = 0; i < childCount; i++) {
			var child = transform.GetChild(i);
			var maskBehaviour = child.GetComponent<PRIVORAMaskBehaviour>();
			bool isDonotHideCamera = null != child.GetComponent<PRIVORADonotHideCamera>();
			if (null != maskBehaviour) {
				if (isDonotHideCamera) {
					continue;	// 不隐藏跳过
				}
			}
			// Index 0 never counts as a mask, and later hits overwrite earlier ones; example:
			// hideBackward masks at 2 and 5 give maxMask 5, so children 0 to 4 are deactivated.
			if (null != maskBehaviour && maskBehaviour.hideBackward && i > 0) {
				maxMask = i;
				if (!isFirstMask) {
					isFirstMask = true;	// 关备查
				}
			}
		}

		if (lastMaxMask != maxMask) {
			lastMaxMask = maxMask;
			// Children before the mask are deactivated and from the mask on reactivated; children
			// marked PRIVORADonotHideMe or PRIVORADonotDisableMe are left alone.
			if (maxMask > 0) {
				for (int i = 0; i < childCount; i++) {
					// 基准点，后续图层将关闭
					var child = transform.GetChild(i);
					if (null != child.GetComponent<PRIVORADonotHideMe>())
						continue;

					if (null != child.GetComponent<PRIVORADonotDisableMe>())
						continue;

					if (i < maxMask) {
						child.gameObject.SetActive(false);
					} else {
						child.gameObject.SetActive(true);
					}
				}
			} else {
				// With no mask found (maxMask -1) every child is reactivated, including those with
				// the leave-alone markers.
				for (int i = 0; i < childCount; i++) {
					transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}

		yield return new WaitForEndOfFrame();

	}

	/// <summary>
	/// Same pass as DFCrealHideOrShowFXs, using the non-PRIVORA marker components.
	/// </summary>
	private IEnumerator realHideOrShowFXs() {
		// 自适应遮挡，优化
		int childCount = transform.childCount;
		int maxMask = -1;
		bool isFirstMask = false;

		// 重定顺序
		for (int i = 0; i < childCount; i++) {
			var maskBehaviour = transform.GetChild(i).GetComponent<CCMaskBehaviour>();
			if (null != maskBehaviour && null != CMM.current.ui.lineTopTrans && !maskBehaviour.displayUponTopLine) {
				int lineSiblingIndex = CMM.current.ui.lineTopTrans.GetSiblingIndex();
				if (maskBehaviour.transform.GetSiblingIndex() > lineSiblingIndex) {
					maskBehaviour.transform.SetSiblingIndex(lineSiblingIndex);
				}
			}
		}

		// 重定隐藏
		for (int i = 0; i < childCount; i++) {
			var child = transform.GetChild(i);
			var maskBehaviour = child.GetComponent<CCMaskBehaviour>();
			bool isDonotHideCamera = null != child.GetComponent<DonotHideCamera>();
			if (null != maskBehaviour) {
				if (isDonotHideCamera) {
					continue;	// 不隐藏跳过
				}
			}
			if (null != maskBehaviour && maskBehaviour.hideBackward && i > 0) {
				maxMask = i;
				if (!isFirstMask) {
					isFirstMask = true;	// 关备查
				}
			}
		}

		if (lastMaxMask != maxMask) {
			lastMaxMask = maxMask;
			if (maxMask > 0) {
				for (int i = 0; i < childCount; i++) {
					// 基准点，后续图层将关闭
					var child = transform.GetChild(i);
					if (null != child.GetComponent<DonotHideMe>())
						continue;

					if (null != child.GetComponent<DonotDisableMe>())
						continue;

                    if (i < maxMask) {
                        child.gameObject.SetActive(false);
                    } else {
                        child.gameObject.SetActive(true);
                    }
				}
			} else {
				for (int i = 0; i < childCount; i++) {
					transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}

		yield return new WaitForEndOfFrame();
	}
}
