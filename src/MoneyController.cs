/*
 * Shows a club value as text beside an icon and opens a board or a message when clicked. On enable
 * it waits frame by frame for the player club, then caches and prints the value and marks itself
 * ready. After that, Update compares the live value every frame and pulses the icon when it
 * changes. Subclasses override realValue, onSyncClick and onStartReady to reuse this flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : ItemTipBehaviour {

	[SerializeField]
	protected Text text_;

	[SerializeField]
	protected Image icon_;

	[SerializeField]
	protected Button btn_;

    protected int cacheValue_ = -1;

	private bool startReady_;
    
	private TipData tipData_;
    protected int tipDataId = 1;

    protected virtual IEnumerator prepareContent()
	{
		while(GM.current.playerClub == null)
		{
			yield return new WaitForEndOfFrame();
		}

        btn_.onClick.AddListener(click);

		cacheValue_ = realValue();
		applayText();

		onStartReady();
	}

	protected virtual void OnEnable(){
		// If the object is disabled before setup finishes, the coroutine stops and starts again
		// from the top on the next enable.
		if(!startReady_){
			StartCoroutine( prepareContent() );
		}
	}

	private void Update () {
            updateValue(GM.current.deltaTime);
	}

    protected virtual int realValue()
    {
        return GM.current.playerClub.money;
    }

    protected virtual void onStartReady()
    {
        startReady_  = true;
	}

	protected virtual void updateValue(float deltaTime)
	{
		// Changes are not picked up while the pulse is still running; the next differing value
		// after the pulse ends is applied.
		if( !startReady_ || icon_.transform.numberOfRunningActions() > 0 )
			return;

		int value = realValue();
		if( value == cacheValue_ )
			return;
		cacheValue_ = value;
		applayText();

		icon_.transform.runActions( new CCScaleTo( 1.1f, 0.25f ),
                                   new CCScaleTo( 1.0f, 0.1f ));
	}

	protected override TipData getTipData()
	{
		// Created on the first request and then cached, so tipDataId must already be set before
		// the first tip is shown.
		if(tipData_ == null)
		{
			tipData_ = CCEntityFactory.create<TipData>(tipDataId);
		}
		return tipData_;
	}

	protected override Sprite getTipSprite()
	{
		return icon_.sprite;
	}

    protected virtual void applayText()
    {
        text_.text = cacheValue_.ToString();
    }

    #region OnClick
    protected void click()
    {
        StartCoroutine(onSyncClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

	protected virtual IEnumerator onSyncClick()
	{
        if (GM.current.playerClub.level >= 5)
        {
            CMM.current.ui.showScale<MoneyExchangeBoard>();
            yield return new WaitForEndOfFrame();
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部5级开启！"), 1.5f);
        }
	}
    #endregion



}
