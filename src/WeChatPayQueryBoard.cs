/*
 * Shown by the payment mask for WeChat payments. While the payment is not over, it queries the
 * WeChat payment state for lastOurTransId every 3 seconds of game time. isExe keeps queries from
 * overlapping. The query result is not read here, and isPaymentOver is never set here; the payment
 * mask's own polling ends the payment.
 */
using UnityEngine;
using System.Collections;

public class WeChatPayQueryBoard : CCMaskBehaviour {

	private float waitTime = 0;

	private bool isExe = false;

	// Use this for initialization
	void Start () {
		waitTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		waitTime = waitTime + GM.current.deltaTime;
		if( CMM.current.isPaymentOver == false )
		{
			if(  waitTime > 3f )
			{
				waitTime = 0;
                Debug.LogError("queryWeChatPaymentState");
				queryWeChatPaymentState ();
			}
		}
	}
	
	private void queryWeChatPaymentState()
	{
		StartCoroutine (IEQueryWeChatPaymentState ());
	}
	
	private IEnumerator IEQueryWeChatPaymentState()
	{
		// Skips this tick while the previous query is still running; the timer has already reset
		// to zero.
		if (isExe)
			yield break;
		isExe = true;
		
		
		QueryWeChatPaymentState queryWeChatPaymentState = new QueryWeChatPaymentState ();
		queryWeChatPaymentState.oursTransId = GM.current.playerClub.lastOurTransId;
		yield return StartCoroutine( queryWeChatPaymentState.sync () );
		if (queryWeChatPaymentState.hasServerError) {
			
			isExe = false;
			yield break;
		}
		isExe = false;
		yield return new WaitForEndOfFrame ();
	}
}
