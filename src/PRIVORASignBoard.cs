/*
 * Shows the monthly sign-in board. Once the player club exists, it sets the title with the current
 * month's name, the sign count and the rule text, then lays out that month's sign tiles in rows.
 * onDataChanged, registered with the club in Start and removed in OnDestroy, reruns the layout and
 * first stops any pass still running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASignBoard : MonoBehaviour
{
    private static readonly string[] months = { "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "十一月", "十二月" };

    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Text times_;
    [SerializeField]
    protected Button awardDescriptionButton_;
	[SerializeField]
	protected RectTransform[] contentTrans_;

	[SerializeField] protected Text contentText_;

	private PRIVORASignClock[] signClocks;

    private IEnumerator Start()
    {
        // Waits frame by frame until the player club is loaded, since every step below reads it.
        while(DFCGM.current.PRIVORAPlayerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        
        awardDescriptionButton_.onClick.AddListener(click);

        currentMonth = DFCGM.current.PRIVORAPlayerClub.enterGameTime.Month;
        // enterGameTime.Month runs from 1 to 12, so currentMonth - 1 indexes months from 0; the
        // title's own text serves as the format template.
        title_.text = string.Format(DFCI.DFClocalize(title_.text), DFCI.DFClocalize(months[currentMonth - 1]));
        times_.text = DFCGM.current.PRIVORAPlayerClub.signCount.ToString();
        times_.text += "次";
        this.signClocks = PRIVORAEntityFactory.createBySource<PRIVORASignClock>();


        PRIVORARuleMemo ruleMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(2);
        contentText_.text = ruleMemo.memo;

        reloadRoutine = StartCoroutine(reload(signClocks));

        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);
    }

    private void OnDestroy()
    {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
    }

    public void onDataChanged()
    {
        // An inactive board skips this redraw and waits for the next data change.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        if (reloadRoutine != null)
        {
            StopCoroutine(reloadRoutine);
        }
        reloadRoutine = StartCoroutine(reload(signClocks));
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    protected IEnumerator reload(PRIVORASignClock[] signClocks)
    {
        if (signClocks == null)
        {
            yield break;
        }
        times_.text = DFCGM.current.PRIVORAPlayerClub.signCount.ToString();
        times_.text += "次";

		bool initRightParent = true;
		int eachRowIndex = 0; ;
    	int tilesInRow = 0;
		RectTransform CurrentRowRoot = new RectTransform();

        for (int i = 0; i < signClocks.Length; i++)
        {
            PRIVORASignClock signClock = signClocks[i];
            // Clock ids carry their month in the hundreds: id 305 belongs to month 3 and is
            // skipped in any other month.
            if (signClock.id / 100 != currentMonth)
            {
                continue;
            }

			if (initRightParent)
			{
				CurrentRowRoot = contentTrans_[eachRowIndex];
				CurrentRowRoot.PRIVORARemoveAllChildren();
				initRightParent = false;
			}
			CMM.current.ui.show<PRIVORASignItem>("Prefabs/UI/Active/", CurrentRowRoot).loadData(signClock);
			tilesInRow++;

			// Each row takes seven tiles, and the eighth moves to the next contentTrans_ root,
			// which is cleared before its first tile. Example: 10 tiles give 7 in row 0 and 3 in
			// row 1.
			if (tilesInRow > 6)
			{
				initRightParent = true;
				eachRowIndex++;
				tilesInRow = 0;
			}

            // Creating one tile per frame spreads the prefab creation over several frames.
            yield return new WaitForEndOfFrame();
        }
    }

    private int currentMonth = 1;

    private Coroutine reloadRoutine;
}
