/*
 * While enabled, a loop starts a pass over the direct children every 0.04 seconds of scaled time
 * until isRun_ is cleared by disabling or by stopUGUI3DZAxle. Each pass keeps CCMaskBehaviour
 * children below the global top line, then finds the deciding hideBackward mask and rewrites child
 * visibility around it.
 */
using System.Collections;
using UnityEngine;

public class CCuGUI3DZAxleManager : MonoBehaviour {

    [HideInInspector]
    public Transform lineTopTrans;

    private bool isRun_;

    private float interval_ = 0.04f;
	private int lastMaxMask = -1;

	private void OnEnable() {
        this.startHideOrShowFXs();
    }
    private void OnDisable() {
        this.stopHideOrShowFXs();
    }
    private void startHideOrShowFXs() {
        this.isRun_ = true;

        base.StartCoroutine(this.hideOrShowFXs());
    }
    private void stopHideOrShowFXs() {
        this.isRun_ = false;
    }
	public void stopUGUI3DZAxle() {

        this.stopHideOrShowFXs();
    }

	private IEnumerator hideOrShowFXs() {

        while (this.isRun_) {

            // The pass runs as its own coroutine and is not awaited, so the timing of the ticks
            // does not depend on it.
            StartCoroutine(this.realHideOrShowFXs());

            yield return new WaitForSeconds(interval_);
        }
    }

    private IEnumerator realHideOrShowFXs() {

        var myChildCount = transform.childCount;

        int newMaxMask = -1;

        bool isNewMaxMask = false;

        for (int index = 0; index < myChildCount; index++) {

            var ccMaskBehaviour = transform.GetChild(index).GetComponent<CCMaskBehaviour>();

            if (null != ccMaskBehaviour)
            {
                if (null != CMM.current.ui.lineTopTrans && !ccMaskBehaviour.displayUponTopLine)
                {
                    int siblinginedex = CMM.current.ui.lineTopTrans.GetSiblingIndex();
                    // A mask with a higher sibling index than the top line is moved to the line's
                    // index, which pushes the line after it so the mask draws beneath it.
                    if (ccMaskBehaviour.transform.GetSiblingIndex() > siblinginedex)
                    {
                        ccMaskBehaviour.transform.SetSiblingIndex(siblinginedex);
                    }
                }

            }

        }


        for (int childIndex = 0; childIndex < myChildCount; childIndex++) {

            Transform childTransform = transform.GetChild(childIndex);

            var ccMaskBehaviour = childTransform.GetComponent<CCMaskBehaviour>();

            if ( null != ccMaskBehaviour ) {

                var donotHideCamera = childTransform.GetComponent<DonotHideCamera>();
            }

            if (null != ccMaskBehaviour && ccMaskBehaviour.hideBackward) {

                // Index 0 is skipped because no child lies before it; later matches overwrite
                // earlier ones, so the highest qualifying index wins.
                if (childIndex > 0) {

                    newMaxMask = childIndex;

                    if (false == isNewMaxMask) {

                        isNewMaxMask = true;
                    }

                }
            }
        }

        // Children are only toggled when the deciding index changes; for example, hideBackward
        // masks at 1 and 3 give 3, so children 0 to 2 are deactivated and the rest activated.
        if ( lastMaxMask != newMaxMask) {

            lastMaxMask = newMaxMask;


			if (newMaxMask > 0) {

				for (int index = 0; index < myChildCount; index++) {

					var childTransform = transform.GetChild (index);

					if (null != childTransform.GetComponent<DonotHideMe> ()) {

						continue;
					}

					// When the loaded level index is 4, a DonotDisableMe child keeps its state and
					// GM.current.im.hidePanel is set instead.
					if ((null != childTransform.GetComponent<DonotDisableMe>()) && (null != GM.current)  && null != GM.current.im && Application.loadedLevel == 4)
					{
						GM.current.im.hidePanel = true;
						continue;
					}

					if (index < newMaxMask) {

						childTransform.gameObject.SetActive (false);
					}
					else {

						childTransform.gameObject.SetActive (true);
					}
				}        


			} else {

				for (int childIndex = 0; childIndex < myChildCount; childIndex++) {

					transform.GetChild (childIndex).gameObject.SetActive (true);
				}
			}

        }

        yield return new WaitForEndOfFrame();
    }

}
