/*
 * Drives the end-of-match result panel, holding serialized references to club, score, star, reward
 * and effect widgets. Awake hides the three upgrade effects, and loadData starts the animated load
 * coroutine. The promote click checks a flag and shows a localized message if the flag is unset.
 * Otherwise it runs confirmOK, which plays the button sound and turns the effects off again unless
 * our goals exceed the opponent's. switchBoard toggles between the card-experience view and the
 * analysis view, guarded by a busy flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORAGameResultBoard : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTransA_;
    [SerializeField]
    protected GameObject clubBorderA_;
    [SerializeField]
    protected Text clubNameOur_;
    [SerializeField]
    protected Image scoreOur_;
    [SerializeField]
    protected Transform clubBorderTransB_;
    [SerializeField]
    protected GameObject clubBorderB_;
    [SerializeField]
    protected Text clubNameVS_;
    [SerializeField]
    protected Image scoreVS_;
    [SerializeField]
    protected Text clubLV_;
    [SerializeField]
    protected PRIVORALoadingBar clubExps_;
    [SerializeField]
    protected Text money_;
    [SerializeField]
    protected RectTransform cardExpsRealContent_;
    [SerializeField]
    protected RectTransform outputs_;
    [SerializeField]
    protected RectTransform analysisRealContent_;
    [SerializeField]
    protected Button analysisButton_;
    [SerializeField]
    protected RectTransform confirmButton_;
    [SerializeField]
    protected Image[] stars_;
    [SerializeField]
    protected GameObject[] starsParticleSystem_;
    [SerializeField]
    protected GameObject[] resultImageWordFx_;
    [SerializeField]
    protected GameObject GuideFX_;
    [SerializeField]
    protected Text teamNameOur_;
    [SerializeField]
    protected Text teamNameVS_;
    [SerializeField]
    protected Text clubNameA_;
    [SerializeField]
    protected Text clubNameB_;
    [SerializeField]
    protected Text closerTime_;
    [SerializeField]
    protected Transform line;
    [SerializeField]
    protected Button starUpBtn_;
    [SerializeField]
    protected GameObject starUpFx_;
    [SerializeField]
    protected Button tiShengBtn_;
    [SerializeField]
    protected GameObject tiShengFx_;
    [SerializeField]
    protected Button shengJieBtn_;
    [SerializeField]
    protected GameObject shengJieFx_;

    /// <summary>
    /// These flags gate the star-up and promote clicks; while a flag is false, its click only shows
    /// a message.
    /// </summary>
    private bool isStarStone_;
    private bool isClothWear_;

    private int StarPromoteCard = -99;
    private int clothWearCard_ = -99;
    /// <summary>
    /// True while the card-experience content is the current view. switchBoard flips it, and the
    /// branch taken decides which loader to start.
    /// </summary>
    private bool isCardExpsContentShow = true;
    /// <summary>
    /// Compared by confirmOK: a draw or loss (ourGoal_ &lt;= npcGoal_, e.g. 1 vs 1) hides all three
    /// upgrade effects.
    /// </summary>
    private int ourGoal_ ;
    private int npcGoal_ ;

    /// <summary>
    /// Load-once flags: switchBoard starts the matching loader only while its flag is false.
    /// </summary>
    private bool isLoadOutputData_ = false;
    private bool isLoadAnalysisData_ = false;

    /// <summary>
    /// Stops switches from overlapping. A second switchBoard call while one is running returns
    /// right after playing the click sound.
    /// </summary>
    bool isSwitchBoardBusy = false;

    /// <summary>
    /// Hides the three upgrade effects before the first frame, so none show until turned on.
    /// </summary>
    void Awake()
    {
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }

    public void loadData()
    {
        StartCoroutine(loadDataByAniamtion());
    }

    IEnumerator loadDataByAniamtion()
    {
        yield break;
    }

    IEnumerator loadOutputData()
    {
        yield break;
    }

    IEnumerator loadAnalysisData()
    {
        yield break;
    }


    public void clickPromoteCard()
    {
        if (!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可进阶球员!"), 1.5f);
            return;
        }


        StartCoroutine(confirmOK());
    }

    private void clickStarPromoteCard()
    {
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可升星球员!"), 1.5f);
            return;
        }

        StartCoroutine(confirmOK());
    }

    public IEnumerator confirmOK()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (ourGoal_ <= npcGoal_)
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
    }

    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;

        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            // Each branch waits 0.1 s before starting its loader and 0.5 s after, so the busy flag
            // stays set for about 0.6 s per switch.
            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_)
            {
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            yield return new WaitForSeconds(0.1f);

            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        isSwitchBoardBusy = false;
        yield break;
    }
}
