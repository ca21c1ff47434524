/*
 * Pause button for the match screen. Start hides the play, countdown and info objects. In a double
 * match it shows and loads the GMEController and joins team chat, and a push listener added in
 * OnEnable rejoins team chat. A press opens the tactics settings panel once the guide checks pass.
 * The Click coroutine toggles the pause flag. Resuming shows a countdown of 1.4 unscaled seconds,
 * then restores the saved time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPauseGameButton : MonoBehaviour {

    [SerializeField] protected Button pauseImg_;
    [SerializeField] protected Image playImg_;
    [SerializeField] protected GameObject textInfo_;
    [SerializeField] protected GameObject countTime_;
	[SerializeField] protected GMEController gMEController;
    /// <summary>
    /// Read from TIME_SCALE when play starts and given back to setTimeScale once the countdown
    /// ends.
    /// </summary>
    private float currentSpeedFactor_;
    private bool isLocked;
    /// <summary>
    /// Uses unscaled time, so the countdown advances whatever Time.timeScale is.
    /// </summary>
    private float timeCount;

	private void OnEnable(){
		if (DFCGM.current.PRIVORAPlayerClub.isDoubleMatch()) {
			//作为C端监听定位
			DFCGM.current.PRIVORAPlayerClub.addPushEventListener ("doubleRowOperationTeamMate", onUpdateDoubleRowOperationTeamMate);
		}
	}

	private void onUpdateDoubleRowOperationTeamMate(){
		DFCGM.current.PRIVORAPlayerClub.joinTeamChat (true);
	}

	private void OnDisable(){
		// IsAlive and a non-null club are checked before the isDoubleMatch call that OnEnable
		// makes without them.
		if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub!=null && DFCGM.current.PRIVORAPlayerClub.isDoubleMatch()) {
			//移除监听
			DFCGM.current.PRIVORAPlayerClub.removePushEventListener ("doubleRowOperationTeamMate");
		}
	}

    void Start () {
        pauseImg_.onClick.AddListener(OnPauseClick);
        if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards)
        {
            pauseImg_.transform.localPosition = new Vector3(pauseImg_.transform.localPosition.x, pauseImg_.transform.localPosition.y - 8f, pauseImg_.transform.localPosition.z);
            playImg_.transform.localPosition = new Vector3(playImg_.transform.localPosition.x, pauseImg_.transform.localPosition.y - 8f, playImg_.transform.localPosition.z);
        }

		playImg_.gameObject.SetActive (false);
		pauseImg_.gameObject.SetActive (true);
		countTime_.gameObject.SetActive (false);
		textInfo_.gameObject.SetActive (false);
		// The controller is hidden first and turned back on only in a double match.
		gMEController.gameObject.SetActive (false);
		if (DFCGM.current.PRIVORAPlayerClub.isDoubleMatch()) {
			gMEController.gameObject.SetActive (true);
			gMEController.LoadMatchData ();
			//加入对战聊天频道，客户端双排切队形也用此按钮设置队型
			DFCGM.current.PRIVORAPlayerClub.joinTeamChat (true);
		}
		
	}
	

    private void OnPauseClick()
    {
		// Guide 10001 is closed only after guide 10000 is passed, and before the FetterGuide
		// check, so it closes even when that check blocks the panel.
		if (!DFCGM.current.PRIVORAPlayerClub.passGuide(10000))
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
			return;
		}
		DFCGM.current.PRIVORAPlayerClub.closeGuide(10001);
		
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
		{
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("新手引导后开放"), 1.5f);
			return;
		}
		
        newClick();
    }

    private void newClick()
    {
		//进入设置面板
        CMM.current.ui.show<PRIVORATacticsSettingCoreGameBorad>("Prefabs/UI/CoreGame/");
    }

    /// <summary>
    /// Calls made while isLocked is set do nothing. play runs as its own coroutine, so Click
    /// finishes after one end-of-frame wait.
    /// </summary>
    public IEnumerator Click()
    {
        if (!isLocked)
        {
            if (PRIVORACoreGameManager.current.flagOfIsPause)
            {
                StartCoroutine(play());
            }
            else
            {
                pause();
            }
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// isLocked is held while pausing and cleared once the pause is applied, so a later toggle can
    /// resume.
    /// </summary>
    private void pause()
    {
        isLocked = true;
        pauseImg_.gameObject.SetActive(false);
        textInfo_.gameObject.SetActive(true);
        playImg_.gameObject.SetActive(false);
        countTime_.gameObject.SetActive(false);
        PRIVORACoreGameManager.current.flagOfIsPause = true;
        isLocked = false;
    }

    private IEnumerator play()
    {
        // The lock holds through the whole countdown, so toggles made during it are ignored.
        isLocked = true;
        pauseImg_.gameObject.SetActive(true);
        textInfo_.gameObject.SetActive(false);
        playImg_.gameObject.SetActive(false);
        countTime_.gameObject.SetActive(true);
        currentSpeedFactor_ = DFCGM.current.TIME_SCALE;
        do
        {
            // At 60 fps (about 0.0167 s per frame) this takes about 84 frames to pass 1.4;
            // timeCount is reset to 0 for the next resume.
            timeCount += Time.unscaledDeltaTime;
            if (timeCount >= 1.4f)
            {
                timeCount = 0;
                break;
            }
            yield return new WaitForEndOfFrame();
        } while (true);
        countTime_.gameObject.SetActive(false);
        PRIVORACoreGameManager.current.setTimeScale(currentSpeedFactor_);
        PRIVORACoreGameManager.current.flagOfIsPause = false;
        isLocked = false;
        
    }

}
