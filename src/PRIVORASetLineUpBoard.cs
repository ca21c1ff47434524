/*
 * Lineup picker board. On Start it creates one cell for each lineup in the club, highlights the
 * selected one and scrolls the bar toward it. Four lineup types read the selection from
 * selectIndex; all other types read it from chooseDoubleRowLineupId. SetLineUpType must run before
 * Start to change which index is used, and it also hides the battle button for the non-battle
 * types. The battle button enters a room through the server and then opens the loading board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASetLineUpBoard : PRIVORAMaskBehaviour, IDFCLineUp
{
    [SerializeField] protected RectTransform lineupRectTransform;
    [SerializeField] protected Button closeBtn;
    [SerializeField] protected Button btnBattle_;
    [SerializeField] protected Scrollbar selectbar;

    /// <summary>
    /// Stays at SocietyAndCupMatch unless SetLineUpType is called.
    /// </summary>
    private PRIVORALineUpType lineUpType_ = PRIVORALineUpType.SocietyAndCupMatch;
    private List<PRIVORAQualifyBoardCell> privoRaQualifyBoardCell = new List<PRIVORAQualifyBoardCell>();
    
    /// <summary>
    /// Target scrollbar value written by setCurrentSrollValue and read by delaySetValue.
    /// </summary>
    private float f_scrollValue_ = 0;

    private void Awake()
    {
        closeBtn.onClick.AddListener(CloseClick);
        btnBattle_.onClick.AddListener(OnBattleClick);
    }

    private void Start()
    {
        LoadLineupData();
    }

    /// <summary>
    /// 加载阵容数据
    /// </summary>
    private void LoadLineupData()
    {
        for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.dFClineupList.Length; i++)
        {
            var dFCCDQualifyBoard = CMM.current.ui.show<PRIVORAQualifyBoardCell>("Prefabs/UI/Lineup/", lineupRectTransform);
            privoRaQualifyBoardCell.Add(dFCCDQualifyBoard);
            privoRaQualifyBoardCell[i].loadData(DFCGM.current.PRIVORAPlayerClub.dFClineupList[i], this);
            // This runs once for each added cell and uses the cell count so far, so every
            // iteration starts its own delaySetValue coroutine.
            if (getLineUpType() == PRIVORALineUpType.SocietyAndCupMatch || getLineUpType() == PRIVORALineUpType.CupNormal || getLineUpType() == PRIVORALineUpType.CityNormal || getLineUpType() == PRIVORALineUpType.OneOnOneNormal)
            {
                setCurrentSrollValue(DFCGM.current.PRIVORAPlayerClub.selectIndex);
            }
            else
            {
                setCurrentSrollValue(DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId);
            }
        }

        if (getLineUpType() == PRIVORALineUpType.SocietyAndCupMatch || getLineUpType() == PRIVORALineUpType.CupNormal || getLineUpType() == PRIVORALineUpType.CityNormal || getLineUpType() == PRIVORALineUpType.OneOnOneNormal)
        {
            loadItemInfo(DFCGM.current.PRIVORAPlayerClub.selectIndex);
        }
        else
        {
            loadItemInfo(DFCGM.current.PRIVORAPlayerClub.chooseDoubleRowLineupId);
        }
    }

    /// <summary>
    /// Every cell receives the selected index and picks its own background from it.
    /// </summary>
    public void loadItemInfo(int index)
    {
        for (int i = 0; i < privoRaQualifyBoardCell.Count; i++)
        {
            privoRaQualifyBoardCell[i].SetBgImg(index);
        }
    }


    /// <summary>
    /// 设置专栏
    /// </summary>
    /// <param name="lineUpType"></param>
    public void SetLineUpType(PRIVORALineUpType lineUpType = PRIVORALineUpType.SocietyAndCupMatch)
    {
        lineUpType_ = lineUpType;
        // The battle button is shown for every type except CupDoubleRowNormal, CupNormal,
        // CityNormal and OneOnOneNormal.
        btnBattle_.gameObject.SetActive(lineUpType_ != PRIVORALineUpType.CupDoubleRowNormal && lineUpType_ != PRIVORALineUpType.CupNormal && lineUpType_ != PRIVORALineUpType.CityNormal && lineUpType_ != PRIVORALineUpType.OneOnOneNormal);
    }

    public PRIVORALineUpType getLineUpType()
    {
        return lineUpType_;
    }

    void CloseClick()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    /// <summary>
    /// Blocks repeated taps while IEBattle is running. It is cleared on a server error and again
    /// just before the loading board opens.
    /// </summary>
    bool isBattleClick;

    void OnBattleClick()
    {
        // The click sound plays even when the tap is then ignored.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isBattleClick)
            return;
        isBattleClick = true;
        StartCoroutine(IEBattle());
    }

    IEnumerator IEBattle()
    {
        PRIVORAEnterRoomWrapper enterRoom = new PRIVORAEnterRoomWrapper();
        yield return StartCoroutine(enterRoom.sync());
        // On a server error the flag is reset so the player can tap again, and nothing is stored
        // or opened.
        if (enterRoom.hasServerError)
        {
            isBattleClick = false;
            yield break;
        }
        enterRoom.syncToMemory();
        yield return null;
        
        isBattleClick = false;
        CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/",CMM.current.uiStay.transform);
    }

    /// <summary>
    /// Cells are 132 wide in a 500-wide view. With 3 or fewer cells the value is 1, and for indexes
    /// 0 to 2 it is 0. Otherwise, for example, with 10 cells and index 5 the target is 6 × 132 =
    /// 792 of 1320, so the value is (792 − 500) / (1320 − 500) ≈ 0.356.
    /// </summary>
    void setCurrentSrollValue(int tmpI)
    {
        float v = 0.0f;
        float width = 132f;
        float padding = 0;
        int tmpZengHuang = privoRaQualifyBoardCell.Count;
        float selectIndex = tmpI + 1;
        float width_ = 500;
        float tmpZengHuangHuanChong = tmpZengHuang * width + padding * tmpZengHuang;
        float selectIndex1 = selectIndex * width + padding * selectIndex;
        if (tmpZengHuangHuanChong <= width_)
        {
            v = 1;
        }
        else if (selectIndex1 < width_)
        {
            v = 0;
        }
        else
            v = (selectIndex1 - width_) / (tmpZengHuangHuanChong - width_);

        f_scrollValue_ = v;
        StartCoroutine(delaySetValue());
    }
    /// <summary>
    /// Starts 0.1 below the target and adds Time.deltaTime each frame until it reaches the target,
    /// then sets the exact target. At 60 fps this takes about 6 frames.
    /// </summary>
    IEnumerator delaySetValue()
    {
        float value_ = f_scrollValue_;
        float value1 = f_scrollValue_ - 0.1f;
        while (value1 < value_)
        {
            yield return new WaitForEndOfFrame();
            value1 += Time.deltaTime;
            selectbar.value = value1;
        }
        selectbar.value = f_scrollValue_;
    }
}
