/*
 * Handles a board's close button. On click it may flag a pending community payment check, may open
 * guide boards based on the player's guide progress, and then closes the board. Start must run
 * first, because it caches the target transform in parent_, which OnClick relies on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PRIVORABoardCloseController : MonoBehaviour {

    [SerializeField]
    private bool needShowChat_ = true;
    [SerializeField]
	private bool closeSelf_ = false;
	
    private Button button_;
    private Transform parent_;

    void Start() {

		button_ = GetComponent<Button> ();

        // By default the target is the button's direct parent. The button must have a parent,
        // because parent_.parent is read next.
        parent_ = transform.parent;
        // Unless closeSelf_ is set, a grandparent that carries PRIVORAMaskBehaviour becomes the
        // target, so the close call goes to that wrapper instead of the board inside it.
        if (!closeSelf_
            && parent_.parent != null
            && parent_.parent.GetComponent<PRIVORAMaskBehaviour>() != null)
        {
            parent_ = parent_.parent;
        }
        button_.onClick.AddListener(Click);
    }

    /// <summary>
    /// Subclasses can override this to change a click; the listener added in Start points here, not
    /// at OnClick.
    /// </summary>
    protected virtual void Click()
    {
        OnClick();
    }

    public void OnClick() {
        // Unity names instantiated copies with a "(Clone)" suffix, so this matches a spawned
        // recharge board, not the prefab asset.
        if(parent_.gameObject.name.Equals("PRIVORARechargeDiamondBoard(Clone)") && DFCGM.current != null)
        {
            if (CMM.current.isPaying)
            {
                Debug.Log("isCommunityPaymentCheck = true");
                DFCGM.current.isCommunityPaymentCheck = true;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex > 2 && DFCGM.current.PRIVORAPlayerClub.passGuide(205) &&!DFCGM.current.PRIVORAPlayerClub.passGuide(207)) {
			DFCGM.current.PRIVORAPlayerClub.closeGuide(207);
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak> (PRIVORAPrefabs.DFCui.guide).loadData (new int[] { 300 });
		}
        if(DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10415) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10416))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10416);
            CMM.current.ui.show<PRIVORAGuideFetter10417>(PRIVORAPrefabs.DFCui.guide);
        }

        // The three guide checks are independent, so one click can open more than one guide board.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1010)
            && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1011)
            && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1012)
            && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013)
            && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1014)
            && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1015))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.Guide1015);
            if (!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106))
            {
                CMM.current.ui.show<PRIVORAGuideCommunitySpeak>(PRIVORAPrefabs.DFCui.guide).loadData(new int[] { 1100 });
            }
        }

        // Runs after the guide checks, so a guide shown above is opened before this board closes.
        parent_.PRIVORAClose(true);
    }
}
