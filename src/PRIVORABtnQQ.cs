/*
 * A QQ-group button whose click coroutine ends at once; on Start it hides its effect object, red
 * point and text, and on destroy it drops the club's "updateQQRedeem" push listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABtnQQ : PRIVORAButtonClickBehaviour
{
        public GameObject tip_;
        [SerializeField]
	private Animator fx;
        public GameObject redPoint_;
        public GameObject text_;
        private bool showTip;
        private IEnumerator ShowTip_;
        protected override IEnumerator SyncClick()
	{
                yield break;
	}
        private void Start(){
		fx.gameObject.SetActive(false);
                redPoint_.SetActive(false);
                text_.SetActive(false);
	}

        private void Refresh(){
		// Once the redeem state is 1 the animator is stopped and its rotation reset; the red point
		// shows only while the state is 0.
		if (fx.enabled && DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemGetState == 1) {
			fx.enabled = false;
			fx.transform.localEulerAngles = Vector3.zero;
		}
                redPoint_.SetActive(DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemGetState==0);
        }

        private void OnEnable() {
	}
        
        //弹出tip
        private IEnumerator IEShowTip() {
		while (showTip) {
			tip_.SetActive(false);
			// Real-time waits ignore the time scale, so the tip keeps cycling hidden for 2 seconds
			// and shown for 3 even while the game is paused.
			yield return new WaitForSecondsRealtime(2f);
			tip_.SetActive(true);
			yield return new WaitForSecondsRealtime(3f);
		}
	}

        private void OnDestroy() {
		// The check keeps teardown from touching a manager or club that is already gone.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateQQRedeem");
		}
	}
}
