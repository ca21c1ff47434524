/*
 * Pauses and resumes the match from one button. A click acts on
 * CoreGameManager.current.flagOfIsPause: pausing sets the time scale to 0 and opens the tactics
 * board. Resuming runs a coroutine that shows a countdown object, waits 1.4 seconds of real time
 * and then restores the player's saved speed. isLocked stops further clicks from acting while that
 * coroutine runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局时间停止按钮
/// </summary>
public class PauseGameButton : MonoBehaviour
{
    float currentSpeedFactor_;
    bool isLocked = false;
    [SerializeField]
    protected Button pauseImg_;
    [SerializeField]
    protected Image playImg_;
    [SerializeField]
    protected GameObject textInfo_;

    [SerializeField]
    protected GameObject countTime_;
    void Start()
    {
        pauseImg_.onClick.AddListener(OnPauseClick);
        // In GoldenAwards matches both the pause and play images are lowered by 8 units.
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
        {
            pauseImg_.transform.localPosition = new Vector3(pauseImg_.transform.localPosition.x, pauseImg_.transform.localPosition.y - 8, pauseImg_.transform.localPosition.z);
            playImg_.transform.localPosition = new Vector3(playImg_.transform.localPosition.x, playImg_.transform.localPosition.y - 8, playImg_.transform.localPosition.z);
        }
        playImg_.gameObject.SetActive(false);
        pauseImg_.gameObject.SetActive(true);
        countTime_.gameObject.SetActive(false);
        textInfo_.gameObject.SetActive(false);
    }
    private void OnPauseClick()
    {
        GM.current.playerClub.closeGuide(20402);
        StartCoroutine(Click());
    }
    public IEnumerator Click()
    {

        if (!isLocked)
        {
            if (CoreGameManager.current.flagOfIsPause == true)
                StartCoroutine(play());
            else
                pause();


        }
        yield return new WaitForEndOfFrame();
    }
    //暂停
    void pause()
    {
        isLocked = true;
        pauseImg_.gameObject.SetActive(false);
        textInfo_.gameObject.SetActive(true);
        playImg_.gameObject.SetActive(true);
        countTime_.gameObject.SetActive(false);
        CoreGameManager.current.flagOfIsPause = true;

        CoreGameManager.current.setTimeScale(0);

        isLocked = false;

        // Hands this button to the tactics board it opens.
        CMM.current.ui.show<TacticsSettingCoreGameBorad>().pauseGameButton = this;
    }


    //取消暂停
    float timeCount = 0;
    IEnumerator play()
    {
        isLocked = true;
        pauseImg_.gameObject.SetActive(true);
        textInfo_.gameObject.SetActive(false);
        playImg_.gameObject.SetActive(false);
        countTime_.gameObject.SetActive(true);
        // Saved settings are keyed by channel id, area id and account id, joined with underscores,
        // plus a fixed suffix.
        UserLocalDiskData data = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_" + "UserLocalDiskData");
        // If there is no saved data or the saved speed is empty, the resume speed falls back to
        // GM.current.TIME_SCALE.
        if (data == null)
        {
            data = new UserLocalDiskData();
            data.timeScaleNumber = GM.current.TIME_SCALE + "";
            currentSpeedFactor_ = GM.current.TIME_SCALE;
        }
        else
        {
            if (data.timeScaleNumber != "")
            {
                currentSpeedFactor_ = float.Parse(data.timeScaleNumber);
            }
            else
            {
                data.timeScaleNumber = GM.current.TIME_SCALE + "";
                currentSpeedFactor_ = GM.current.TIME_SCALE;
            }
        }
        while (true)
        {
            // Unscaled time is counted because the time scale is 0 here, so scaled delta time
            // would not advance the wait.
            timeCount += Time.unscaledDeltaTime;
            if (timeCount >= 1.4f)
            {
                timeCount = 0;
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        countTime_.gameObject.SetActive(false);

        //恢复时候倍速从本地取
        CoreGameManager.current.setTimeScale(currentSpeedFactor_);
        // The pause flag clears only after the speed is restored, so a click during the countdown
        // is stopped by isLocked instead of toggling again.
        CoreGameManager.current.flagOfIsPause = false;
        isLocked = false;
    }
}
