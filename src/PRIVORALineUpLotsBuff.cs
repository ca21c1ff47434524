/*
 * A countdown label and a button on a line-up board panel. Load records the open type: Rank shows
 * the panel at once, while LineUp first fetches lots-buff data through a wrapper coroutine and
 * then shows it. While timeStart is set, Update counts hh:mm:ss down once per unscaled second.
 * When it reaches zero, Refresh either hides the button (Rank) or reloads data, clears the guest
 * flag and closes the board (LineUp). Each method first checks WrappersManagerImpl for a patch
 * under its own id and, if one is registered, runs that instead of the body here.
 */
using IFix;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineUpLotsBuff : MonoBehaviour
{
    public Text LotTime_;

    public Button LotBtn_;

    /// <summary>
    /// Found once in Awake by searching the ancestors, and used only when the lineup refresh closes
    /// the board.
    /// </summary>
    private PRIVORALineupBoard lineupBoard_;

    /// <summary>
    /// Gates the countdown in Update, which clears it when hours, minutes and seconds are all zero.
    /// </summary>
    private bool timeStart;

    private int hh;

    private int mm;

    private int ss;

    /// <summary>
    /// Built from unscaled delta time, so the countdown keeps running even when Time.timeScale is
    /// zero.
    /// </summary>
    private float elapsedAskTime_;

    /// <summary>
    /// Stored by Load and read later by Refresh, which picks its branch from it when the countdown
    /// ends.
    /// </summary>
    private PRIVORAOpenLineUpType type_;

    private void Awake()
    {
        if (WrappersManagerImpl.IsPatched(10045))
        {
            WrappersManagerImpl.GetPatch(10045).__Gen_Wrap_2(this);
        }
        else
        {
            LotBtn_.onClick.AddListener(LotClick);
            lineupBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(transform);
        }
    }

    public void Load(PRIVORAOpenLineUpType type = PRIVORAOpenLineUpType.LineUp)
    {
        if (WrappersManagerImpl.IsPatched(10047))
        {
            WrappersManagerImpl.GetPatch(10047).__Gen_Wrap_694(this, type);
            return;
        }
        type_ = type;
        // Open types other than Rank and LineUp only record type_ and show nothing.
        switch (type)
        {
            case PRIVORAOpenLineUpType.Rank:
                Show();
                break;
            case PRIVORAOpenLineUpType.LineUp:
                StartCoroutine(LoadData());
                break;
        }
    }

    private IEnumerator LoadData()
    {
        if (WrappersManagerImpl.IsPatched(10048))
        {
            return WrappersManagerImpl.GetPatch(10048).__Gen_Wrap_11(this);
        }
        return LoadDataRoutine();
    }

    private IEnumerator LoadDataRoutine()
    {
        PRIVORAGetLotsBuffWrapper wrapper = new PRIVORAGetLotsBuffWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error the routine stops before syncToMemory and Show, so the panel keeps its
        // previous contents.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        Show();
        yield return new WaitForEndOfFrame();
    }

    private void Show()
    {
        if (WrappersManagerImpl.IsPatched(10052))
        {
            WrappersManagerImpl.GetPatch(10052).__Gen_Wrap_2(this);
        }
    }

    private void DaoJiShi()
    {
        if (WrappersManagerImpl.IsPatched(10056))
        {
            WrappersManagerImpl.GetPatch(10056).__Gen_Wrap_2(this);
        }
    }

    private void Update()
    {
        if (!WrappersManagerImpl.IsPatched(10057))
        {
            if (!timeStart)
            {
                return;
            }
            elapsedAskTime_ += Time.unscaledDeltaTime;
            // Resetting to zero rather than subtracting one drops the extra time past a second, so
            // each tick takes slightly over one second.
            if (elapsedAskTime_ > 1f)
            {
                elapsedAskTime_ = 0f;
                // Each tick borrows from the next unit up, so 01:00:00 becomes 00:59:59 and
                // 00:01:00 becomes 00:00:59.
                if (ss > 0)
                {
                    ss--;
                }
                else if (mm > 0)
                {
                    mm--;
                    ss = 59;
                }
                else if (hh > 0)
                {
                    hh--;
                    mm = 59;
                    ss = 59;
                }
                else
                {
                    // This branch runs on the tick after all three units have reached zero.
                    timeStart = false;
                    LotTime_.text = "";
                    LotTime_.gameObject.SetActive(true);
                    Refresh();
                }
                // Skipped after the timer stops, so the label cleared above stays empty.
                if (timeStart)
                {
                    // PadLeft keeps two digits per unit, so 1, 2 and 5 are shown as "(01:02:05)".
                    LotTime_.text = "(" + hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" + ss.ToString().PadLeft(2, '0') + ")";
                }
            }
        }
        else
        {
            WrappersManagerImpl.GetPatch(10057).__Gen_Wrap_2(this);
        }
    }

    public void LotClick()
    {
        if (WrappersManagerImpl.IsPatched(10046))
        {
            WrappersManagerImpl.GetPatch(10046).__Gen_Wrap_2(this);
        }
    }

    private void Refresh()
    {
        if (!WrappersManagerImpl.IsPatched(10058))
        {
            switch (type_)
            {
                case PRIVORAOpenLineUpType.Rank:
                    LotBtn_.gameObject.SetActive(false);
                    break;
                case PRIVORAOpenLineUpType.LineUp:
                    StartCoroutine(RefreshLineUp());
                    break;
            }
        }
        else
        {
            WrappersManagerImpl.GetPatch(10058).__Gen_Wrap_2(this);
        }
    }

    private IEnumerator RefreshLineUp()
    {
        if (WrappersManagerImpl.IsPatched(10059))
        {
            return WrappersManagerImpl.GetPatch(10059).__Gen_Wrap_11(this);
        }
        return RefreshLineUpRoutine();
    }

    private IEnumerator RefreshLineUpRoutine()
    {
        // Fresh data is loaded before the guest flag is cleared and the board is closed.
        yield return StartCoroutine(LoadData());
        DFCGM.current.PRIVORAPlayerClub.isGuest = false;
        // lineupBoard_ comes from the parent search in Awake; the close throws if no
        // PRIVORALineupBoard is an ancestor.
        UIDFCExtend.PRIVORAClose(lineupBoard_.transform, true);
    }
}
