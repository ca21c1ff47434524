/*
 * Fills one formation tile from a formation and its boost costs, marks it picked through
 * setSelected, and shows the boost time left from the club's formation buffs. A tap hands the tile
 * and its formation back to the owning board. The boost button opens a diamond board under the
 * board's transform, linked back to this tile and given the costs and the board's match type.
 * loadData must run before either button is pressed, since both handlers use the stored board and
 * formation.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// One formation tile of the formation board: its name, stats, whether it is the lineup's, and the
/// time left on its boost; tapping it picks it, the boost button opens the boost offers.
/// </summary>
public class PRIVORAChangeFormationBoardItem : MonoBehaviour
{
    [SerializeField]
    private Image image_;
    [SerializeField]
    private Text text_;
    [SerializeField]
    private Button button_;
    [SerializeField]
    private Image seletedImage_;
    [SerializeField]
    protected Text propertyMemoText_;
    [SerializeField]
    protected Text buffedNameText_;
    [SerializeField]
    protected Button bugButton_;
    [SerializeField]
    protected Text effectiveTimeText_;

    private PRIVORAFormation formation_;
    private PRIVORAFormationCost[] formationCost_;
    private PRIVORAChangeFormationBoard board_;

    void Start()
    {
        button_.onClick.AddListener(click);
        bugButton_.onClick.AddListener(bugButton_click);
    }

    public void loadData(PRIVORAChangeFormationBoard board, PRIVORAFormation formation, PRIVORAFormationCost[] formationCost, bool isSelected)
    {
        board_ = board;
        formation_ = formation;
        formationCost_ = formationCost;
        image_.sprite = CMM.current.ui.createSprite<PRIVORAFormation>(formation.resId);
        text_.text = formation.name;
        propertyMemoText_.text = formation.propertyMemo;
        buffedNameText_.text = formation.buffedName;
        setSelected(isSelected);
        reloadTime();
    }

    public void setSelected(bool isSelected)
    {
        seletedImage_.gameObject.SetActive(isSelected);
    }

    /// <summary>
    /// Shows the time the formation's boost still runs, or nothing when it has none.
    /// </summary>
    public void reloadTime()
    {
        PRIVORAFormationBuff[] buffs = DFCGM.current.PRIVORAPlayerClub.formationBuffs;
        // A null buff list or no buff for this formation's id gives null, which clears the time
        // text. Only the first buff matching the id counts.
        PRIVORAFormationBuff buff = buffs == null ? null : buffs.FirstOrDefault(a => a.formationId == formation_.id);
        if (buff != null && buff.isEffective)
        {
            // The time left is the end time minus the server's current time. For example, 90
            // seconds left is passed to the formatter as 90f.
            effectiveTimeText_.text = PRIVORAMath.TimeSecondToDDHHMMSS((float)(buff.endTime - buff.serverCurrentTime).TotalSeconds);
        }
        else
        {
            effectiveTimeText_.text = "";
        }
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        board_.getInfoFromItem(this, formation_);
    }

    private void bugButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORAChangeFormationDiamondBoard diamondBoard = CMM.current.ui.show<PRIVORAChangeFormationDiamondBoard>("Prefabs/UI/Lineup/", board_.transform);
        // boardParent_ is set before loadData runs, so the diamond board already has this tile
        // while it loads.
        diamondBoard.boardParent_ = this;
        diamondBoard.loadData(formation_, formationCost_, board_.lineupMatchType);
    }
}
