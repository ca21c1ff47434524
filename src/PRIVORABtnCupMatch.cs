/*
 * Shows a countdown to the cup match's time and opens the cup match info board on click. OnEnable
 * and ShowHotspot both look up the time info and restart a single countdown coroutine. The
 * countdown ticks once per real second and plays a timer sound during the last 10 s. It hides the
 * label's parent at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORABtnCupMatch : PRIVORAButtonClickBehaviour , IDFCHotsPot
{
  [SerializeField] protected Text time_;

  /// <summary>
  /// Kept so a repeated load stops the running countdown before starting a new one.
  /// </summary>
  Coroutine timeCoroutine_;

  /// <summary>
  /// Realtime wait, so the countdown ignores Time.timeScale.
  /// </summary>
  WaitForSecondsRealtime waitOneSeconds = new WaitForSecondsRealtime(1f);

  void OnEnable()
  {
    StartCoroutine(IELoad());
  }

  public void ShowHotspot()
  {
    StartCoroutine(IELoad());
  }

  IEnumerator IELoad()
  {
    var tmiRow = DFCGM.current.PRIVORAPlayerClub.GetCupMatchTimeInfo(DFCGM.current.PRIVORAPlayerClub.cupMatchId);
    if (tmiRow == null)
    {
      yield break;
    }

    var desc = string.Empty;

    if (timeCoroutine_ != null)
    {
      StopCoroutine(timeCoroutine_);
    }
    timeCoroutine_ = StartCoroutine(TimeCountDown(desc, tmiRow));
  }

  IEnumerator TimeCountDown(string desc, PRIVORAMatchItemInfo matchItemInfo)
  {
    // Remaining seconds are computed once from server time and then counted down locally. A
    // non-positive value hides the label at once.
    double tempTotalSeoncds = (matchItemInfo.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;

    time_.transform.parent.gameObject.SetActive(tempTotalSeoncds > 0);

    while (tempTotalSeoncds > 0)
    {
      if (tempTotalSeoncds <= 10)
      {
        CMM.current.playSoundEffect("Audio/Qualify/timer");
      }

      time_.text = desc + PRIVORAMath.TimeSecondToDDHHMMSS((float)tempTotalSeoncds);

      yield return waitOneSeconds;

      tempTotalSeoncds -= 1;
    }

    time_.transform.parent.gameObject.SetActive(false);
  }

  protected override IEnumerator SyncClick()
  {
    {
      CMM.current.playSoundEffect("Audio/hitButton");

      CMM.current.ui.showScale<PRIVORACupMatchAllInfoBorad>("Prefabs/UI/CupMatch/");

      yield return null;
    }
  }
}
