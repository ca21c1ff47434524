/*
 * Shows the club's lineup items in a scrolling list filtered by two dropdowns: a category dropdown
 * (armors, skill books, props) and a quality dropdown. Control runs in a fixed chain: loadData or
 * updateData, then UpdateDropDownItem, PropDropChangeValue, loadQualityDropDownData,
 * UpdateQualityDropDownItem, QualityDropChangeValue and finally loadItemsData, which fills the
 * warp content. The shared items array is first set to the whole category and then replaced by the
 * chosen quality subset. isPlay_ decides whether a pass plays the click sound and shows messages.
 * The scrollbar position is saved before each rebuild and eased back afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupItemsBoard : MonoBehaviour
{
    [SerializeField] protected Dropdown PropDropDownItem;
    [SerializeField] protected Dropdown QualityDropDownItem;
    /// <summary>
    /// Indices 0 to 5 are the quality option and caption images, and index 6 is the image for every
    /// category option, so the array needs at least seven entries.
    /// </summary>
    [SerializeField] protected Sprite[] sprite;

    [SerializeField] protected GameObject itemPanel_;
    [SerializeField] protected DFCUIWarpContent warpContent;
    [SerializeField] protected Scrollbar bar;

    [SerializeField] protected GameObject coachPanel_;
    [SerializeField] protected PRIVORALineUpCoachWorking lineUpCoachWorking_;
    [SerializeField] protected DFCUIWarpContent coachWarpContent_;

    private PRIVORALineupBoard PRIVORALineupBoard_;
    /// <summary>
    /// Holds the category list after PropDropChangeValue, then the quality subset after
    /// QualityDropChangeValue, and is what the cells read by data index.
    /// </summary>
    protected PRIVORALineupItem[] items;
    private PRIVORACoach[] coachs_;

    /// <summary>
    /// Cached quality splits of the category list: qualityId 3 to 7 map to quality indices 1 to 5,
    /// and items with any other qualityId appear only in allItems.
    /// </summary>
    PRIVORALineupItem[] allItems;
    PRIVORALineupItem[] buleItems;
    PRIVORALineupItem[] purpleItems;
    PRIVORALineupItem[] goldItems;
    PRIVORALineupItem[] diamondItems;
    PRIVORALineupItem[] godItems;

    private string[] propDrop;

    /// <summary>
    /// updateData sets this from its argument, which defaults to false, so rebuilds it starts are
    /// silent; QualityDropChangeValue sets it back to true so later user picks play the sound.
    /// </summary>
    protected bool isPlay_ = true;


    private void Awake()
    {
        PropDropDownItem.onValueChanged.AddListener(PropDropChangeValue);
        QualityDropDownItem.onValueChanged.AddListener(QualityDropChangeValue);
        bar.value = 0;
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            warpContent.scrollRect.horizontal = false;
        }
    }

    /// <summary>
    /// Opens on the first category that has content, in the order armors, skill books, then props
    /// (props only outside Practice matches), and falls back to armors; for example, no armors but
    /// two skill books opens category 1.
    /// </summary>
    public void loadData(PRIVORALineupBoard PRIVORALineupBoard)
    {
        PRIVORALineupBoard_ = PRIVORALineupBoard;
        if (DFCGM.current.PRIVORAPlayerClub.coreGameArmors.Length != 0)
        {
            updateData(0);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.coreGameSkillBooks.Length != 0)
        {
            updateData(1);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.getSureUsePror().Length != 0 && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice)
        {
            updateData(2);
            return;
        }
        updateData(0);

    }

    /// <summary>
    /// Reused buffer of category captions, cleared on each updateData call.
    /// </summary>
    private List<string> temoNames = new List<string>();

    public void updateData(int value = -99,bool isPlay = false)
    {
        PRIVORALineupBoard_.RemovePrivoraLineupItemClone();
        isPlay_ = isPlay;
        temoNames.Clear();
        // Caption is the label plus filled slots over total slots, so 3 armors with cardId above 0
        // out of 5 slots gives "\n3/5".
        temoNames.Add(DFCI.TechnicalTermlocalize("装备") + "\n" + DFCGM.current.PRIVORAPlayerClub.coreGameArmors.Where(a => a.cardId > 0).Count() + "/" + DFCGM.current.PRIVORAPlayerClub.coreGameArmors.Length);
        temoNames.Add(DFCI.TechnicalTermlocalize("技能书") + "\n" + DFCGM.current.PRIVORAPlayerClub.skillUseNumber() + "/" + DFCGM.current.PRIVORAPlayerClub.skillNumber);
        // Practice matches get only the armor and skill book options, so there is no category
        // index 2 there.
        if (DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice)
        {
            temoNames.Add(DFCI.TechnicalTermlocalize("道具") + "\n" + DFCGM.current.PRIVORAPlayerClub.propUseNumber() + "/" + DFCGM.current.PRIVORAPlayerClub.prorNumber);
        }   
        // The default of -99 keeps the current category. A value of 0 or more selects that category
        // before the rebuild.
        if (value >= 0)
        {
            PropDropDownItem.value = value;
        }
        UpdateDropDownItem(temoNames.ToArray());
    }

    /// <summary>
    /// The selected index is read before the options are cleared so the same category stays
    /// selected, and it must be below showNames.Length for the caption lookup.
    /// </summary>
    private void UpdateDropDownItem(string[] showNames)
    {
        int inValueIndex = PropDropDownItem.value;

        PropDropDownItem.options.Clear();

        for (int i = 0; i < showNames.Length; i++)
        {
            var a = new Dropdown.OptionData();
            a.text = showNames[i];
            a.image = sprite[6];
            PropDropDownItem.options.Add(a);
        }

        PropDropDownItem.captionText.text = showNames[inValueIndex];
        // Called directly so the item list rebuilds even when the selected index has not changed.
        PropDropChangeValue(inValueIndex);
    }

    private void PropDropChangeValue(int index)
    {
        bar.value = 0;
        if (isPlay_) CMM.current.playSoundEffect("Audio/hitButton");
        // In a club battle the caption is forced to the first option, and picking skill books or
        // props returns early, which leaves items and the list as they were.
        if (DFCGM.current.PRIVORAPlayerClub.getClubBattle)
        {
            PropDropDownItem.captionText.text = PropDropDownItem.options[0].text;
            if (index == 1)
            {
                if (isPlay_) CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("抢分大战技能书不可使用！"), 1.5f);
                return;
            }
            if (index == 2)
            {
                if (isPlay_) CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("抢分大战道具不可使用！"), 1.5f);
                return;
            }
        }

        switch (index)
        {
            case 0:
                // OrderBy on a bool puts false first, so empty slots (cardId 0 or below) come
                // before filled ones, with higher qualityId first inside each group.
                items = DFCGM.current.PRIVORAPlayerClub.coreGameArmors.OrderBy(a => a.cardId > 0).ThenByDescending(a => a.qualityId).ToArray();
                break;
            case 1:
                // While fewer skill books are active than the limit, all books are listed with
                // active ones first; once the limit is reached only active books (isActive == 1)
                // are listed.
                if(DFCGM.current.PRIVORAPlayerClub.skillUseAvtiveNumber() < DFCGM.current.PRIVORAPlayerClub.skillNumber)
                {
                    if(DFCGM.current.PRIVORAPlayerClub.noLimitedFire == 1)
                    {
                        items = DFCGM.current.PRIVORAPlayerClub.GetCoreGameSkillBooks().Where(a => a.skillType != 6001 && a.skillType != 6010).OrderByDescending(a => a.isActive).ThenByDescending(a => a.qualityId).ToArray();
                    }
                    else
                    {
                        items = DFCGM.current.PRIVORAPlayerClub.GetCoreGameSkillBooks().OrderByDescending(a => a.isActive).ThenByDescending(a => a.qualityId).ToArray();
                    }
                 

                }else
                {
                    items = DFCGM.current.PRIVORAPlayerClub.GetCoreGameSkillBooks().Where(a => a.isActive == 1).OrderByDescending(a => a.qualityId).ToArray();
                }
                break;
            case 2:
                // For these match types props with propType 6 or 7 are left out; the double-row
                // and fallback branches both list every usable prop.
                if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Cup ||
                    DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow ||
                    DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.City ||
                    DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Friendly ||
                    DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.OneOnOne ||
                    DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Society
                    )
                {
                    items = DFCGM.current.PRIVORAPlayerClub.GetSureUsePrors().Where(a => a.propType != 6 && a.propType != 7).ToArray();
                }
                else if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
                {
                    items = DFCGM.current.PRIVORAPlayerClub.GetSureUsePrors();
                }
                else
                {
                    items = DFCGM.current.PRIVORAPlayerClub.GetSureUsePrors();
                }
                break;
        }
        loadQualityDropDownData();
    }

    private float scrollBarLastValue;

    /// <summary>
    /// Splits the current items by quality and builds propDrop, the caption strings with counts,
    /// before rebuilding the quality dropdown.
    /// </summary>
    public virtual void loadQualityDropDownData()
    {
        allItems = items;
        buleItems = items.Where(a => a.qualityId == 3).ToArray();
        purpleItems = items.Where(a => a.qualityId == 4).ToArray();
        goldItems = items.Where(a => a.qualityId == 5).ToArray();
        diamondItems = items.Where(a => a.qualityId == 6).ToArray();
        godItems = items.Where(a => a.qualityId == 7).ToArray();

        propDrop = new string[] {
            DFCI.TechnicalTermlocalize("全") +"\n"+ allItems.Count(),
            DFCI.TechnicalTermlocalize("蓝") + "\n"+ buleItems.Count(),
            DFCI.TechnicalTermlocalize("紫") + "\n"+ purpleItems.Count(),
            DFCI.TechnicalTermlocalize("金") + "\n"+ goldItems.Count(),
            DFCI.TechnicalTermlocalize("钻")+ "\n"+ diamondItems.Count(),
            DFCI.TechnicalTermlocalize("神")+ "\n"+ godItems.Count() };

        string[] showNames = { DFCI.TechnicalTermlocalize("全"), DFCI.TechnicalTermlocalize("蓝"),
            DFCI.TechnicalTermlocalize("紫"), DFCI.TechnicalTermlocalize("金"), DFCI.TechnicalTermlocalize("钻"), DFCI.TechnicalTermlocalize("神") };

        UpdateQualityDropDownItem(showNames);
    }

    private void UpdateQualityDropDownItem(string[] showNames)
    {
        int inValueIndex = QualityDropDownItem.value;

        QualityDropDownItem.options.Clear();

        for (int i = 0; i < showNames.Length; i++)
        {
            Dropdown.OptionData a = new Dropdown.OptionData();
            a.text = showNames[i];
            a.image = sprite[i];
            QualityDropDownItem.options.Add(a);
        }

        // The options show bare quality names, but the caption uses the propDrop entry, which adds
        // that quality's item count.
        QualityDropDownItem.captionText.text = propDrop[inValueIndex];

        QualityDropChangeValue(inValueIndex);
    }


    private void QualityDropChangeValue(int index)
    {
        if (isPlay_) CMM.current.playSoundEffect("Audio/hitButton");
        // Set back to true after the first silent pass so later changes made by the user play the
        // sound.
        isPlay_ = true;
        switch (index)
        {
            case 0:
                items = allItems;
                break;
            case 1:
                items = buleItems;
                break;
            case 2:
                items = purpleItems;
                break;
            case 3:
                items = goldItems;
                break;
            case 4:
                items = diamondItems;
                break;
            case 5:
                items = godItems;
                break;

        }

        QualityDropDownItem.captionText.text = propDrop[index];
        // The dropdown image follows the chosen quality through the same index used for the option
        // sprites.
        QualityDropDownItem.image.sprite = sprite[index];

        loadItemsData();
    }

    private void loadItemsData()
    {
        // Saved before the old cells are removed; delaySetValue eases the bar back to this value
        // once the list is rebuilt.
        scrollBarLastValue = bar.value;
        UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content.transform);
        warpContent.onInitializeItem = onInitializeItem;
        // Only the item count is passed; cell contents come later through onInitializeItem, which
        // indexes into items.
        warpContent.Init(items.Length);
        StartCoroutine(delaySetValue());
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        // The board is passed to the cell before loadData gives it this panel and its item.
        PRIVORALineupItemsBoardCell required = go.transform.GetComponent<PRIVORALineupItemsBoardCell>();
        required.loadPRIVORAData(PRIVORALineupBoard_);
        required.loadData(this, items[dataIndex]);
    }


    /// <summary>
    /// Starts 0.1 below the saved value and moves up by each frame's delta time until it reaches
    /// it. For example, with a saved value of 0.5 at 60 fps the bar goes from 0.4 to 0.5 in about
    /// six frames. After a category change the saved value is 0, because PropDropChangeValue resets
    /// the bar first.
    /// </summary>
    IEnumerator delaySetValue()
    {
        float dvValue = scrollBarLastValue;
        float aV = scrollBarLastValue - 0.1f;
        while(aV < dvValue)
        {
            yield return new WaitForEndOfFrame();
            aV += Time.deltaTime;
            bar.value = aV;
        }
        // Snaps to the exact saved value, since the last step can overshoot it.
        bar.value = scrollBarLastValue;
    }

    protected void OnDestroy()
    {
    }
}
