/*
 * Covers the screen during a payment and polls the server for the state of lastOurTransId. Update
 * starts a query every 1.5 seconds while isPaymentOver is false. isExe keeps queries from
 * overlapping. A result of 0 means success, 1 means failure, and a server error ends the payment
 * without a callback. On the next frame Update clears the flags and destroys the mask.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class PaymentMaskBoard : CCMaskBehaviour {

	[SerializeField]
	protected Button maskButton_;

	public Action OnPaySuccess;
	public Action OnPayFail;

	/// <summary>
	/// Awake replaces 50 with 100 before any query. The payment therefore fails after more than 100
	/// polls, about 150 seconds at 1.5 seconds each.
	/// </summary>
	private int overTime = 50;

	private float waitTime = 0;

	private bool isExe = false;

	/// <summary>
	/// Reset in OnEnable, so a re-enabled mask starts its poll limit from zero.
	/// </summary>
	private int GetPaymentTransStateCount = 0;

	void Awake()
	{
		maskButton_.onClick.AddListener (maskClick);

        overTime = 100;

	}

	void Start () {
		waitTime = 0;
		// WeChat payments also open the WeChat query board as a child of this mask, so destroying
		// the mask destroys that board too.
		if( CMM.current.payType == SelleTorPayType.PayWeChat)
		{
			CMM.current.ui.showScale<WeChatPayQueryBoard> (transform);
		}
	}

	void OnEnable()
	{
		GetPaymentTransStateCount = 0;
	}

	protected void maskClick()
	{
	}


	// Update is called once per frame
	void Update () {
		// This resets isPaymentOver and isPaying for the next payment, then destroys the mask
		// immediately, which also stops its coroutines.
		if( CMM.current.isPaymentOver )
		{
			CMM.current.isPaymentOver = false;
			CMM.current.isPaying = false;
			DestroyImmediate( gameObject);
		}
		waitTime = waitTime + GM.current.deltaTime;
		if( CMM.current.isPaymentOver == false )
		{
			if(  waitTime > 1.5f )
			{
				waitTime = 0;
				getTransStateFromServer ();
			}
		}
	}

	private void getTransStateFromServer()
	{
		StartCoroutine (getTransStateFromOurServer ());
	}
	
	private IEnumerator getTransStateFromOurServer()
	{
		if (isExe)
			yield break;
        Debug.Log("PaymentMaskBoard getTransStateFromServer");
		isExe = true;
		GetPaymentTransStateCount = GetPaymentTransStateCount +1;
		GetPaymentTransState getPaymentTransState = new GetPaymentTransState ();
		getPaymentTransState.oursTransId = GM.current.playerClub.lastOurTransId;
        yield return StartCoroutine(getPaymentTransState.sync());
		// isExe is cleared here because the normal reset at the end of the coroutine is skipped.
		if (getPaymentTransState.hasServerError) {
            isExe = false;
			CMM.current.isPaymentOver = true;
			yield break;
		}
		if( getPaymentTransState.transState == 0 )
		{
			//付费成功
			CMM.current.ui.showSingletonMessage( l.localize( "付费成功!" ), 1.5f );
			getPaymentTransState.syncToMemory ();
			CMM.current.isPaymentOver = true;
			if( OnPaySuccess != null )
				OnPaySuccess();
		}
		else if( getPaymentTransState.transState == 1 )
		{
			//付费失败
			CMM.current.ui.showSingletonMessage(  l.localize( "付费失败!" ), 1.5f );
			CMM.current.isPaymentOver = true;
			if( OnPayFail != null )
				OnPayFail();
		}
		// A state other than 0 or 1 on the 101st poll ends the payment and reports failure.
		if( GetPaymentTransStateCount > overTime )
		{
			CMM.current.isPaymentOver = true;
				if( OnPayFail != null )
				OnPayFail();
		}
		isExe = false;
        yield return new WaitForEndOfFrame ();
	}
}
