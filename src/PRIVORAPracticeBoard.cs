/*
 * Hosts the practice screen with three difficulty tabs and hands the chosen level's stage table to
 * the sphere view. On Start it restores the last saved level. The loadData coroutine then syncs
 * practice progress, falls back to low if the saved level is locked, and runs the matching tab
 * handler. Each handler creates its stage table, calls loadData(level) to swap the background and
 * decor and refresh the sphere, and selects the tab. loadLevel is the entry point for jumping to a
 * given stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SimpleJson;

public class PRIVORAPracticeBoard : PRIVORATabs
{

    [SerializeField] protected Image bgImage;
    [SerializeField] protected Sprite[] bgSprite;
    [SerializeField] protected Button lowBtn;
    [SerializeField] protected Button midBtn;
    [SerializeField] protected Button highBtn;
    [SerializeField] protected Button ruleBtn;
    [SerializeField] protected GameObject leftImageButtons_;

    private PRIVORAPracticeData[] PRIVORAPracticeData_;
    [SerializeField]
    private GameObject[] materialObj;

    [SerializeField] protected Button customBtn;
    [SerializeField] protected PRIVORAPracticeAvatars privoRaPracticeAvatars;
    /// <summary>
    /// Cleared round counts for low, mid and high, filled from the server sync; mid needs index[0]
    /// above 0 and high needs index[1] above 0.
    /// </summary>
    int[] index = new int[3];
    PracticeLevel practiceLevel_ = PracticeLevel.low;
    /// <summary>
    /// Set by loadLevel so that Start does not begin a second load.
    /// </summary>
    bool isJumpCareer = false;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        lowBtn.onClick.AddListener(lowClick);
        midBtn.onClick.AddListener(midClick);
        highBtn.onClick.AddListener(highClick);
        ruleBtn.onClick.AddListener(ruleClick);

        customBtn.onClick.AddListener(customClick);
        // The match type is set here and again in customClick before the lineup board opens.
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
        if(!isJumpCareer)
        {
            // The saved level is stored per user id; 0 means nothing was saved, so the default low
            // stays.
            int level = PlayerPrefs.GetInt("PRIVORASysDiskPracticeDataLevel_" + DFCGM.current.getUniqueId(), 0);
            if (level != 0)
            {
                practiceLevel_ = (PracticeLevel)level;
            }
            StartCoroutine(loadData());
        }
    }

    IEnumerator loadData()
    {
        PRIVORAPracticeInfoWrapper privoraPracticeInfo = new PRIVORAPracticeInfoWrapper();
        yield return StartCoroutine(privoraPracticeInfo.sync());
        // On a server error nothing is loaded and no tab is selected.
        if(privoraPracticeInfo.hasServerError)
        {
            yield break;
        }

        privoraPracticeInfo.syncToMemory();

        index[0] = privoraPracticeInfo.gamePractice.lowRound;
        index[1] = privoraPracticeInfo.gamePractice.midRound;
        index[2] = privoraPracticeInfo.gamePractice.highRound;

        // A saved level that is locked falls back to low, not to the level below it.
        if (practiceLevel_ == PracticeLevel.mid && index[0] <= 0)
        {
            practiceLevel_ = PracticeLevel.low;
        }

        if (practiceLevel_ == PracticeLevel.hight && index[1] <= 0)
        {
            practiceLevel_ = PracticeLevel.low;
        }

        switch (practiceLevel_)
        {
            case PracticeLevel.low:
                lowClick();
                break;
            case PracticeLevel.mid:
                midClick();
                break;
            case PracticeLevel.hight:
                highClick();
                break;
            default:
                lowClick();
                break;
        }
    }

    void lowClick()
    {
        PRIVORAPracticeData_ = PRIVORAEntityFactory.createBySource<PRIVORAPracticeData1>();
        loadData(PracticeLevel.low);
        OnTabClick(lowBtn.GetComponent<PRIVORATabButton>());
    }

    void midClick()
    {
        // Mid stays locked until index[0] is above 0; the message is shown and the tab does not
        // switch.
        if (index[0] <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("通过初级任意一关后才能开启"), 1.5f);
            return;
        }
        PRIVORAPracticeData_ = PRIVORAEntityFactory.createBySource<PRIVORAPracticeData2>();
        loadData(PracticeLevel.mid);
        OnTabClick(midBtn.GetComponent<PRIVORATabButton>());
    }

    void highClick()
    {
        if (index[1] <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("通过中级任意一关后才能开启"), 1.5f);
            return;
        }
        PRIVORAPracticeData_ = PRIVORAEntityFactory.createBySource<PRIVORAPracticeData3>();
        loadData(PracticeLevel.hight);
        OnTabClick(highBtn.GetComponent<PRIVORATabButton>());
    }

    protected override void OnTabClick(PRIVORATabButton tabBtn)
    {
        // Applies the same lock rules as midClick and highClick to tab presses that come through
        // the base class.
        if ((midBtn.GetComponent<PRIVORATabButton>() == tabBtn && index[0] <= 0) ||
            highBtn.GetComponent<PRIVORATabButton>() == tabBtn && index[1] <= 0)
        {
            return;
        }
        base.OnTabClick(tabBtn);
    }

    /// <summary>
    /// Level currently shown; loadData skips all work when asked for the same level again.
    /// </summary>
    PracticeLevel level_;
    /// <summary>
    /// Stage requested through loadLevel, or 0 when none; it is cleared after one use.
    /// </summary>
    int jumpIndex = 0;

    void loadData(PracticeLevel level)
    {
        if (level_ == level)
        {
            return;
        }
        level_ = level;
        // Sprites and decor objects are indexed from (int)level - 1, and only the matching decor
        // object stays active.
        bgImage.sprite = bgSprite[(int)level - 1];
        for (int i = 0; i < materialObj.Length; i++)
        {
            materialObj[i].SetActive(i == (int)level - 1);
        }

        // The sphere gets the newly created stage table along with the round counts.
        privoRaPracticeAvatars.loadData(PRIVORAPracticeData_, index, level);
        if (jumpIndex != 0)
        {
            int thisIndex;
            // Same unlock rule as PRIVORAPracticeAvatars.loadData; a jump to a stage beyond it shows a
            // message instead.
            if(level == PracticeLevel.low)
            {
                thisIndex = index[(int)level - 1] + 1;
            }
            else
            {
                thisIndex = index[(int)level - 2];
            }
            // For example, with a low count of 3 the limit is 4, so a jump to 5 is refused and a
            // jump to 4 turns the sphere there.
            if(jumpIndex > thisIndex)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该关卡尚未开启"), 1.5f);
                jumpIndex = 0;
            }
            else
            {
                privoRaPracticeAvatars.setJumpToCareer(jumpIndex);
                jumpIndex = 0;
            }
        }
        // Remembers the level for the next Start.
        PlayerPrefs.SetInt("PRIVORASysDiskPracticeDataLevel_" + DFCGM.current.getUniqueId(), (int)level);
    }

    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the rule board with the practice rules.
        var c = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        c.load(PRIVORARuleType.PRIVORAPractice);
        //title
        c.setTitleText(DFCI.DFClocalize("活动说明"));
    }

    public void closeClick()
    {
        // Lineup data is synced before the board closes.
        DFCGM.current.PRIVORAPlayerClub.synLineupData();

        UIDFCExtend.PRIVORAClose(transform, true);
    }

    public void loadLevel(PracticeLevel level, int index)
    {
        // If this runs before Start, isJumpCareer keeps Start from loading as well; the coroutine
        // then selects the level and applies jumpIndex through loadData.
        isJumpCareer = true;
        practiceLevel_ = level;
        jumpIndex = index;
        StartCoroutine(loadData());
    }

    #region set defences
    public void customClick()
    {
        // Prepares coach and lineup data for the club before the lineup board opens in practice
        // mode, with custom mode switched off and no extra data.
        DFCGM.current.PRIVORAPlayerClub.SetRentCoach();
        DFCGM.current.PRIVORAPlayerClub.loadLineupData();
        DFCGM.current.PRIVORAPlayerClub.loadSelfLineupData(true);

        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
        var lineupBoard = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
        lineupBoard.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORALineupMatchType.Practice);
        lineupBoard.setCustom(false, null);
    }
    #endregion
}
