/*
 * Lets the player pick a formation for the lineup of the PRIVORALineupBoard found among the
 * parents. reloadFormations fills content_ with one tile per formation of a type, one per frame,
 * marking the current pick. Tiles report taps through getInfoFromItem, which moves the highlight
 * and stores the pick in formation_. Confirming sends the pick only if it differs from the
 * lineup's formationId, then refreshes the lineup areas and closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// Formation board: pages through the formation types, lists the formations of each type, and on
/// confirm saves the picked formation for the lineup (PRIVORASetLineupFormationWrapper), re-places
/// the cards and closes. The left and right buttons (or the swipe of PRIVORARotate3DLineup) page.
/// </summary>
public class PRIVORAChangeFormationBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button goLeftButton_;
    [SerializeField]
    protected Button goRightButton_;
    [SerializeField]
    protected Button goSureButton_;
    [SerializeField]
    protected Text formationInfoText_;

    /// <summary>
    /// The element that opened the board.
    /// </summary>
    [HideInInspector]
    public Transform boardParentChangeFormation_;

    private PRIVORALineupBoard lineupBoard_;
    private PRIVORALineup lineup_;
    private DFCformationType formationType_ = DFCformationType._442;
    /// <summary>
    /// formation_ starts as the lineup's formation and afterwards holds the last tile picked, even
    /// after paging to a type that does not contain it.
    /// </summary>
    private PRIVORAFormation formation_;
    private PRIVORAChangeFormationBoardItem selectedItem_;
    /// <summary>
    /// False while a page is being built, so paging waits for it.
    /// </summary>
    private bool flagOfIe;
    private bool isExe;

    public PRIVORALineupMatchType lineupMatchType
    {
        get { return lineupBoard_.getLineupMatchType(); }
    }

    void Start()
    {
        // The board must sit under a PRIVORALineupBoard whose lineup has a formation, as Start
        // reads both straight away.
        lineupBoard_ = this.PRIVORAFindInParents<PRIVORALineupBoard>();
        lineup_ = lineupBoard_.getLineupData();
        goLeftButton_.onClick.AddListener(goLeftButton_click);
        goRightButton_.onClick.AddListener(goRightButton_click);
        goSureButton_.onClick.AddListener(goSureButton_click);
        formation_ = lineup_.formation;
        formationType_ = formation_.type;
        StartCoroutine(reloadFormations(formationType_));
    }

    /// <summary>
    /// Shows the list from its first formation.
    /// </summary>
    public void topGoto()
    {
        content_.anchoredPosition = Vector2.zero;
    }

    private IEnumerator reloadFormations(DFCformationType formationType)
    {
        flagOfIe = false;
        content_.PRIVORARemoveAllChildren();
        selectedItem_ = null;
        PRIVORAFormation[] formations = PRIVORAEntityFactory.createBySource<PRIVORAFormation>().Where(a => a.type == formationType).ToArray();
        PRIVORAFormationCost[] costs = DFCGM.current.PRIVORAPlayerClub.formationArray;
        for (int i = 0; i < formations.Length; i++)
        {
            PRIVORAFormation formation = formations[i];
            PRIVORAChangeFormationBoardItem item = CMM.current.ui.show<PRIVORAChangeFormationBoardItem>("Prefabs/UI/Lineup/", content_);
            // Each tile gets only the cost records of its own formation; with no cost array the
            // tile receives null.
            PRIVORAFormationCost[] formationCosts = costs == null ? null : costs.Where(a => a.formationId == formation.id).ToArray();
            // A tile is marked when it matches formation_, so a pick made earlier stays
            // highlighted when its page is shown again.
            bool isSelected = formation_ != null && formation.id == formation_.id;
            item.loadData(this, formation, formationCosts, isSelected);
            if (isSelected)
            {
                selectedItem_ = item;
            }
            // Every formation overwrites the label, so it ends on the last one's typeName; a type
            // with no formations leaves the previous page's text.
            formationInfoText_.text = formation.typeName;
            // Tiles appear one per frame and flagOfIe stays false until the loop ends; a type with
            // no formations sets it true at once.
            yield return new WaitForEndOfFrame();
        }
        flagOfIe = true;
    }

    public void goLeftButton_click()
    {
        if (!flagOfIe)
        {
            return;
        }
        // Paging relies on the formation types being consecutive enum values from _442 to _523:
        // left subtracts one, and _442 wraps round to _523, as right wraps _523 to _442.
        formationType_ = formationType_ == DFCformationType._442 ? DFCformationType._523 : formationType_ - 1;
        StartCoroutine(reloadFormations(formationType_));
    }

    public void goRightButton_click()
    {
        if (!flagOfIe)
        {
            return;
        }
        formationType_ = formationType_ == DFCformationType._523 ? DFCformationType._442 : formationType_ + 1;
        StartCoroutine(reloadFormations(formationType_));
    }

    /// <summary>
    /// Picks a formation tile.
    /// </summary>
    public void getInfoFromItem(PRIVORAChangeFormationBoardItem item, PRIVORAFormation formation)
    {
        if (selectedItem_ != null)
        {
            selectedItem_.setSelected(false);
        }
        selectedItem_ = item;
        selectedItem_.setSelected(true);
        formation_ = formation;
    }

    private void goSureButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(goSureButtonOnclick());
    }

    private IEnumerator goSureButtonOnclick()
    {
        // isExe blocks repeat confirms while the request is out; with nothing picked the tap does
        // nothing.
        if (isExe || formation_ == null)
        {
            yield break;
        }
        isExe = true;
        // Confirming the formation already in use skips the request but still refreshes the lineup
        // and closes.
        if (formation_.id != lineup_.formationId)
        {
            PRIVORASetLineupFormationWrapper wrapper = new PRIVORASetLineupFormationWrapper();
            wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            wrapper.formationId = formation_.id;
            yield return StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                isExe = false;
                yield break;
            }
            wrapper.syncToMemory();
            lineup_.formationId = formation_.id;
            CMM.current.playSoundEffect("Audio/changeFormation");
            DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
        }
        // These refresh calls run in both branches, after lineup_.formationId has been updated
        // whenever a change was sent.
        lineupBoard_.lineupArea.reloadWhenFormationChange(false);
        lineupBoard_.tacticAndFormationArea.OnCardPositionChanged(3);
        isExe = false;
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
