/*
 * Drives the club coach screen. It fills the assistant, chief and rented coach slots and the two
 * fetter panels from the player club, then lists the remaining normal coaches in a recycled scroll
 * list. Start wires the rule button, may open a guide step, subscribes to coach-update and
 * lease-removal pushes, and does the first load. Those pushes, and later re-enables while the
 * club's refreshCoach flag is set, reload everything. OnDestroy drops both listeners and saves the
 * coaches' new-state marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACoachBoard : PRIVORAMaskBehaviour
{

    [SerializeField]
    private PRIVORACoachTopItem assistantCoachItem_;

    [SerializeField]
    private PRIVORACoachTopItem chiefCoachItem_;

    [SerializeField]
    private PRIVORACoachTopItem rentCoachItem_;

    [SerializeField]
    private RectTransform contentTrans_;

    [SerializeField]
    private Scrollbar scrollBar_;

    [SerializeField]
    private GameObject tip_;

    [SerializeField]
    private PRIVORACoachFetterItem assistantChiefFetterItem_;

    [SerializeField]
    private PRIVORACoachFetterItem rentChiefFetterItem_;

    [SerializeField]
    protected Button ruleBtn_;

    [SerializeField]
    private DFCUIWarpContent warpContent;

    [SerializeField]
    protected GameObject topBoard_;

    [SerializeField]
    protected GameObject topBoard2_;

    [SerializeField]
    protected GameObject downBoard_;

    private PRIVORACoach[] normalCoachs_;

    private void Awake()
    {
        if (CMM.current.getDebugState())
        {
            topBoard2_.SetActive(false);
        }
    }

    private void Start()
    {
        ruleBtn_.onClick.AddListener(ruleClick);
        isFirst = false;

        // Only one guide runs per visit: step 201 once guide 200 is passed, otherwise steps 203
        // and 204 once 201 is passed but 203 is not.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(200) && !DFCGM.current.PRIVORAPlayerClub.passGuide(201)) {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] {
                201
            });
        } else if (DFCGM.current.PRIVORAPlayerClub.passGuide(201) && !DFCGM.current.PRIVORAPlayerClub.passGuide(203)) {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[] {
                203,
                204
            });
        }

        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateCoachInfo", onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyRemoveLeaseCoach", onDataChanged);
        DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.NEW_CLUB_COACH);
        LoadData();
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, while isFirst is still true, so the first enable
        // skips a reload that Start performs and clears any pending refresh flag.
        if (isFirst){
            DFCGM.current.PRIVORAPlayerClub.refreshCoach = false;
            return;
        } 
        if (DFCGM.current.PRIVORAPlayerClub.refreshCoach)
        {
            LoadData(true);
        }
    }

    private void LoadData(bool refreshFX = false)
    {
        tip_.SetActive(DFCGM.current.PRIVORAPlayerClub.coachs == null || DFCGM.current.PRIVORAPlayerClub.coachs.Length == 0);
        assistantChiefFetterItem_.LoadDataAssitantChief(DFCGM.current.PRIVORAPlayerClub, false);
        rentChiefFetterItem_.LoadDataRentChief(DFCGM.current.PRIVORAPlayerClub, false);
        assistantCoachItem_.loadTopData(DFCGM.current.PRIVORAPlayerClub.assistantCoach, PRIVORACoachItemType.AssistantCoach);
        chiefCoachItem_.loadTopData(DFCGM.current.PRIVORAPlayerClub.chiefCoach, PRIVORACoachItemType.ChiefCoach);
        rentCoachItem_.loadTopData(DFCGM.current.PRIVORAPlayerClub.rentCoachCommunity, PRIVORACoachItemType.RentCoach);
        DFCGM.current.PRIVORAPlayerClub.RefreshCoachNewState();
        // The tip's final visibility follows this list, so an empty normal-coach array shows it
        // even when top slots are filled.
        normalCoachs_ = DFCGM.current.PRIVORAPlayerClub.GetNormalCoachs();
        tip_.SetActive(normalCoachs_.Length == 0);
        reload(normalCoachs_);
    }

    private void reload(PRIVORACoach[] coachs)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        scrollBar_.value = 1;

        // The list component is looked up again under this object and replaces the serialized
        // reference before its item callback is set.
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(coachs.Length);
    }

    void onInitializeItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes normalCoachs_, so reload must be given that same array or indexes can
        // run past its end.
        go.transform.GetComponent<PRIVORACoachItem>().loadData(normalCoachs_[dataIndex],false);
    }

    protected void OnDestroy()
    {
        // The game manager may already be gone during shutdown, so the listeners are removed only
        // while it and the club still exist.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateCoachInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyRemoveLeaseCoach");
            DFCGM.current.PRIVORAPlayerClub.SaveCoachNewState();
        }
    }

    private void onDataChanged()
    {
        LoadData(true);
    }

    bool isFirst = true; // 第一次进来Onenable不进入刷新

    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard board = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        board.load(PRIVORARuleType.PRIVORACoach);
        board.setTitleText(DFCI.DFClocalize("教练羁绊说明"));
    }
}
