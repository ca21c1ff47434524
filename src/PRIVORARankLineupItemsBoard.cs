/*
 * Splits a lineup's items into armor, skill-book and prop lists and lets the user browse them
 * through two dropdowns: one picks the category, the other filters that category by quality, and
 * the result fills a recycling scroll list. loadData sorts the lists and picks a starting
 * category; updateData rebuilds the category options; PropDropChangeValue swaps items and rebuilds
 * the quality filter; QualityDropChangeValue narrows items and reloads the list. The shared items
 * field is overwritten at each step, so the category step must run before quality filtering. The
 * props tab is left out in practice matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankLineupItemsBoard : MonoBehaviour
{
    [SerializeField]
    protected Dropdown PropDropDownItem;
    [SerializeField]
    protected Dropdown QualityDropDownItem;
    [SerializeField]
    protected Sprite[] sprite;
    [SerializeField]
    protected DFCUIWarpContent warpContent;
    [SerializeField]
    protected Scrollbar bar;
    void Awake()
    {
        PropDropDownItem.onValueChanged.AddListener(PropDropChangeValue);
        QualityDropDownItem.onValueChanged.AddListener(QualityDropChangeValue);
    }
    public void loadData(PRIVORALineupItem[] privoRaLineupItems)
    {
        List<PRIVORALineupItem> armorList = new List<PRIVORALineupItem>();
        List<PRIVORALineupItem> skillBookList = new List<PRIVORALineupItem>();
        List<PRIVORALineupItem> propsLineupList = new List<PRIVORALineupItem>();
        // Null or empty input leaves all three lists empty, and items of any other type are
        // dropped.
        if (privoRaLineupItems != null && privoRaLineupItems.Length != 0)
        {
            for (int i = 0; i < privoRaLineupItems.Length; i++)
            {
                PRIVORALineupItem item = privoRaLineupItems[i];
                if (item.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
                {
                    armorList.Add(item);
                }
                else if (item.itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
                {
                    skillBookList.Add(item);
                }
                else if (item.itemType == PRIVORAClassType.PRIVORACoreGameProp)
                {
                    propsLineupList.Add(item);
                }
            }
        }
        // OrderBy on a bool puts false first, so props list inactive items first, while skill
        // books, sorted with OrderByDescending, list active ones first.
        coreGameArmors = armorList.OrderBy(a => a.cardId).ThenByDescending(a => a.qualityId).ToArray();
        coreGameSkillBooks = skillBookList.OrderByDescending(a => a.isActive).ThenByDescending(a => a.qualityId).ToArray();
        coreGameProps = propsLineupList.OrderBy(a => a.isActive).ThenByDescending(a => a.qualityId).ToArray();
        // The starting tab is the first non-empty category, with props skipped in practice
        // matches; if none qualifies, the armor tab is used.
        if (coreGameArmors.Length != 0)
        {
            updateData(0);
        }
        else if (coreGameSkillBooks.Length != 0)
        {
            updateData(1);
        }
        else if (coreGameProps.Length != 0 && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice)
        {
            updateData(2);

        }
        else
        {
            updateData(0);
        }
    }


    protected bool isPlay_ = true;
    /// <summary>
    /// value moves the dropdown when 0 or more, so only the default -99 keeps the current
    /// selection.
    /// </summary>
    public void updateData(int value = -99, bool isPlay = false)
    {
        // The default isPlay of false mutes the click sound for this programmatic refresh;
        // QualityDropChangeValue sets isPlay_ back to true afterwards so later user changes play
        // it.
        isPlay_ = isPlay;
        List<string> names = new List<string>();
        names.Add(DFCI.TechnicalTermlocalize("装备") + "\n" + coreGameArmors.Length);
        names.Add(DFCI.TechnicalTermlocalize("技能书") + "\n" + coreGameSkillBooks.Length);
        if (DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice)
        {
            names.Add(DFCI.TechnicalTermlocalize("道具") + "\n" + coreGameProps.Length);
        }
        if (value >= 0)
        {
            // Setting a Unity Dropdown value raises onValueChanged when the value differs, so
            // PropDropChangeValue can run here as well as in UpdateDropDownItem.
            PropDropDownItem.value = value;
        }
        UpdateDropDownItem(names.ToArray());
    }
    void UpdateDropDownItem(string[] showNames)
    {
        // The current selection indexes showNames, which has only two entries in practice matches,
        // so the value has to be 0 or 1 there.
        int index = PropDropDownItem.value;
        PropDropDownItem.options.Clear();
        for (int i = 0; i < showNames.Length; i++)
        {
            Dropdown.OptionData op = new Dropdown.OptionData();
            op.text = showNames[i];
            // Category options all use sprite[6], while quality options use sprite[0] to
            // sprite[5], so the sprite array needs at least seven entries.
            op.image = sprite[6];
            PropDropDownItem.options.Add(op);
        }
        PropDropDownItem.captionText.text = showNames[index];
        PropDropChangeValue(index);
    }

    void PropDropChangeValue(int index)
    {
        if (isPlay_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
        }
        switch (index)
        {
            case 0:
                {
                    items = coreGameArmors;
                }
                break;
            case 1:
                {
                    items = coreGameSkillBooks;
                }
                break;
            case 2:
                {
                    items = coreGameProps;
                }
                break;
            // Any other index leaves items unchanged.
            default:
                {
                }
                break;
        }
        loadQualityDropDownData();
    }
    protected PRIVORALineupItem[] items;
    protected PRIVORALineupItem[] coreGameArmors;
    protected PRIVORALineupItem[] coreGameSkillBooks;
    protected PRIVORALineupItem[] coreGameProps;

    private PRIVORALineupItem[] allItems;
    private PRIVORALineupItem[] buleItems;
    private PRIVORALineupItem[] purpleItems;
    private PRIVORALineupItem[] goldItems;
    private PRIVORALineupItem[] diamondItems;
    private PRIVORALineupItem[] godItems;
    public void loadQualityDropDownData()
    {
        // Filters are built from items as set by PropDropChangeValue; qualities 3 to 7 each get an
        // array, and items of any other quality appear only under the first option.
        allItems = items;
        buleItems = items.Where(a => a.qualityId == 3).ToArray();
        purpleItems = items.Where(a => a.qualityId == 4).ToArray();
        goldItems = items.Where(a => a.qualityId == 5).ToArray();
        diamondItems = items.Where(a => a.qualityId == 6).ToArray();
        godItems = items.Where(a => a.qualityId == 7).ToArray();
        string[] propDrop = {
            DFCI.TechnicalTermlocalize("全")+"\n"+ allItems.Count(),
            DFCI.TechnicalTermlocalize("蓝")+"\n"+ buleItems.Count(),
            DFCI.TechnicalTermlocalize("紫")+"\n"+ purpleItems.Count(),
            DFCI.TechnicalTermlocalize("金")+"\n"+ goldItems.Count(),
            DFCI.TechnicalTermlocalize("钻")+"\n" + diamondItems.Count(),
            DFCI.TechnicalTermlocalize("神")+"\n"+ godItems.Count(),
        };
        // Captions carry the counts while the option labels do not; propDrop is indexed by the
        // selected quality in both caption updates.
        this.propDrop = propDrop;
        string[] showNames = {
            DFCI.TechnicalTermlocalize("全"),
            DFCI.TechnicalTermlocalize("蓝"),
            DFCI.TechnicalTermlocalize("紫"),
            DFCI.TechnicalTermlocalize("金"),
            DFCI.TechnicalTermlocalize("钻"),
            DFCI.TechnicalTermlocalize("神"),
        };
        UpdateQualityDropDownItem(showNames);
    }

    string[] propDrop;
    void UpdateQualityDropDownItem(string[] showNames)
    {
        int index = QualityDropDownItem.value;
        QualityDropDownItem.options.Clear();
        for (int i = 0; i < showNames.Length; i++)
        {
            Dropdown.OptionData op = new Dropdown.OptionData();
            op.text = showNames[i];
            op.image = sprite[i];
            QualityDropDownItem.options.Add(op);
        }
        QualityDropDownItem.captionText.text = propDrop[index];
        QualityDropChangeValue(index);
    }

    void QualityDropChangeValue(int index)
    {
        if (isPlay_)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
        }
        isPlay_ = true;
        // Each case picks one of the arrays built in loadQualityDropDownData, so changing quality
        // never re-filters an already narrowed list.
        switch (index)
        {
            case 0:
                {
                    items = allItems;
                }
                break;
            case 1:
                {
                    items = buleItems;
                }
                break;
            case 2:
                {
                    items = purpleItems;
                }
                break;
            case 3:
                {
                    items = goldItems;
                }
                break;
            case 4:
                {
                    items = diamondItems;
                }
                break;
            case 5:
                {
                    items = godItems;
                }
                break;
            default:
                {
                }
                break;
        }
        QualityDropDownItem.captionText.text = propDrop[index];
        QualityDropDownItem.image.sprite = sprite[index];
        loadItemsData();
    }
    void loadItemsData()
    {
        // The scroll is reset and old cells are cleared; the callback is set before Init so that
        // cells created for the new count are filled from the current items.
        bar.value = 0;
        UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content.transform);
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(items.Length);
    }
    void onInitializeItem(GameObject go, int dataIndex)
    {
        PRIVORACommonResultRewardCell item = go.transform.GetComponent<PRIVORACommonResultRewardCell>();
        item.setRankLineup();
        item.loadData(items[dataIndex]);
    }
}
