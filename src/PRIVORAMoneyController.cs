/*
 * Shows the player's club money and reacts to clicks on it. A coroutine waits until the club data
 * exists, then hooks the button, caches the current value, prints it and marks itself ready. From
 * then on Update compares the live value with the cache each frame. On a change it rewrites the
 * text and pulses the icon. A click opens the exchange board, or shows a message while the club
 * level is below 5.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/*
 * 只负责显示、特效、点击
 */
public class PRIVORAMoneyController : PRIVORAItemTipBehaviour
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Image icon_;
    [SerializeField]
    protected Button btn_;

    /// <summary>
    /// -1 means no value has been read yet. prepareContent overwrites it before any comparison
    /// runs, because updateValue waits for startReady_.
    /// </summary>
    protected int cacheValue_ = -1;
    protected int tipDataId = 1;

    private bool startReady_;

    private PRIVORATipData tipData_;

    protected virtual IEnumerator prepareContent()
    {
        while (DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        btn_.onClick.AddListener(click);

        cacheValue_ = realValue();
        applayText();


        onStartReady();
    }

    /// <summary>
    /// Preparation starts only while not ready, so the click listener is added once even if the
    /// object is enabled again later.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (!startReady_)
        {
            StartCoroutine(prepareContent());
        }
    }

    void Update()
    {
        updateValue(Time.deltaTime);
    }

    protected virtual int realValue() { return DFCGM.current.PRIVORAPlayerClub.money; }

    protected virtual void onStartReady()
    {
        startReady_ = true;
    }

    protected virtual void updateValue(float deltaTime)
    {
        // While the pulse from an earlier change is still running, new changes wait for a later
        // frame, so a second pulse never starts over a running one.
        if (!startReady_ || icon_.transform.numberOfRunningActions() > 0)
        {
            return;
        }

        int realValue_ = realValue();
        if (realValue_ == cacheValue_)
        {
            return;
        }
        cacheValue_ = realValue_;
        applayText();

        icon_.transform.runActions(new CCScaleTo(1.1f, 0.25f), new CCScaleTo(1, 0.1f));
    }

    protected override PRIVORATipData getTipData()
    {
        if(tipData_ == null)
        {
            tipData_ = PRIVORAEntityFactory.create<PRIVORATipData>(tipDataId);
        }

        return tipData_;
    }

    protected override Sprite getTipSprite()
    {
        return icon_.sprite;
    }

    protected virtual void applayText()
    {
        text_.text = (cacheValue_).ToString();
    }

    protected void click()
    {
        StartCoroutine(onSyncClick());

        CMM.current.playSoundEffect("Audio/hitButton");
    }

    protected virtual IEnumerator onSyncClick()
    {
        if(DFCGM.current.PRIVORAPlayerClub.level < 5)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部5级开启！"));
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeBoard>("Prefabs/UI/Currency/");

            yield return new WaitForEndOfFrame();
        }
    }
}
