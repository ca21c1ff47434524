/*
 * Paged viewer for the lineup strategies loaded from the entity source at Start. LoadSteps shows
 * the page counter, title and memo for one strategy and rebuilds its step items. The arrow buttons
 * and horizontal swipes move currentIndex by one page within range, and a message appears at
 * either end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORALineupStrategyBoard : PRIVORAMaskBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] public Text title_;
    [SerializeField] protected Text tip_;
    [SerializeField] protected Text page_;
    [SerializeField] protected Button btnLeft_;
    [SerializeField] protected Button btnrRight_;
    [SerializeField] protected RectTransform Content_;
    private PRIVORALineupBoardTop privoRaLineupBoardTop_ = null;
    private PRIVORALineupStrategy[] lineupStrategys_ = null;
    /// <summary>
    /// Public and read by Start, so setting it before Start opens that page. Start does not check
    /// it against the number of strategies.
    /// </summary>
    public int currentIndex = 0;
    // Use this for initialization
    void Start()
    {
        btnLeft_.onClick.AddListener(OnLeftClick);
        btnrRight_.onClick.AddListener(OnRightClick);

        lineupStrategys_ = PRIVORAEntityFactory.createBySource<PRIVORALineupStrategy>();

        LoadSteps(currentIndex);
    }



    /// <summary>
    /// 加载攻略步骤
    /// </summary>
    void LoadSteps(int index)
    {
        // The counter is 1-based: index 0 of 5 strategies shows 1/5.
        page_.text = string.Format("{0}/{1}", index + 1, lineupStrategys_.Length);

        PRIVORALineupStrategy lineupStrategy = lineupStrategys_[index];
        if (lineupStrategy != null)
        {
            title_.text = lineupStrategy.title;
            tip_.text = lineupStrategy.memo;

            // Old step items are removed first, so each page holds exactly totalStep new items.
            UIDFCExtend.PRIVORARemoveAllChildren(Content_);
            for (int i = 0; i < lineupStrategy.totalStep; i++)
            {
                var item = CMM.current.ui.show<PRIVORALineUpStrategyItem>("Prefabs/UI/Lineup/", Content_);
                item.LoadData(lineupStrategy, i);
            }
        }
    }

    void OnLeftClick()
    {
        if (currentIndex > 0)
        {
            currentIndex--;
            LoadSteps(currentIndex);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已到第一页!"), 1.5f);
        }

        CMM.current.playSoundEffect("Audio/hitButton");
    }

    void OnRightClick()
    {
        if (currentIndex < lineupStrategys_.Length - 1)
        {
            currentIndex++;
            LoadSteps(currentIndex);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已到最后一页!"), 1.5f);
        }

        CMM.current.playSoundEffect("Audio/hitButton");
    }

    public void Close()
    {
        UIDFCExtend.PRIVORAClose(transform);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }
    public void OnDrag(PointerEventData eventData)
    {
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // The press x minus the release x decides the direction. Beyond -50 (dragged right) goes
        // back a page, above 50 (dragged left) goes forward, and shorter drags do nothing.
        // Example: press at 300, release at 200 gives 100, so the next page opens.
        if ((eventData.pressPosition.x - eventData.position.x) < -50f)
        {
            OnLeftClick();
        }
        else if ((eventData.pressPosition.x - eventData.position.x) > 50f)
        {
            OnRightClick();
        }
    }
}
