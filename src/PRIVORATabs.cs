/*
 * Keeps one of several tab buttons selected. Awake wires every tab's Button to OnTabClick, and
 * each click styles the previous tab as unselected and the clicked one as selected by size,
 * sprite, text colour and font size, each behind its own flag. A particle effect found under a tab
 * follows the selected tab, and the list and the tab can be brought to the front.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class PRIVORATabs : PRIVORAMaskBehaviour
{
    [SerializeField] protected PRIVORATabButton[] tabButtons_;
    [SerializeField] protected Transform listTrans_;
    public bool setColor;
    public Color selectedColor;
    public Color unselectedColor;
    public bool setImage;
    public Sprite selectedImg;
    public Sprite unselectedImg;
    public bool setSize;
    public bool setLast;

    public bool setTextSize;
    public int selectedTextSize;
    public int unselectedTextSize;

    [SerializeField]
    protected PRIVORATabButton lastSelectedBtn_ = null;
    private Transform fx_ = null;

    protected virtual void Awake()
    {
        // With nothing set in the inspector, every PRIVORATabButton under this object is used.
        if (tabButtons_ == null || tabButtons_.Length == 0)
            tabButtons_ = GetComponentsInChildren<PRIVORATabButton>();
        for (int i = 0; i < tabButtons_.Length; ++i)
        {
            var tabBtn = tabButtons_[i];
            tabBtn.button = tabBtn.gameObject.GetComponent<Button>();
            // tabBtn is declared inside the loop, so each listener captures its own tab.
            tabBtn.button.onClick.AddListener(() => { OnTabClick(tabBtn); });
            // After the loop the last tab in the array counts as selected, replacing any inspector
            // value.
            this.lastSelectedBtn_ = tabBtn;
        }

        if (lastSelectedBtn_ != null && lastSelectedBtn_.transform.PRIVORAGetAnyComponent<ParticleSystem>() != null)
        {
            // fx_ is the particle system's parent, so the whole effect object moves between tabs
            // on click.
            fx_ = lastSelectedBtn_.transform.PRIVORAGetAnyComponent<ParticleSystem>().transform.parent;
        }
    }

    protected virtual void OnTabClick(PRIVORATabButton tabBtn)
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // Clicking the already selected tab restyles it as unselected and then as selected, so it
        // stays selected.
        if (lastSelectedBtn_ != null)
        {
            if (setSize)
            {
                ((RectTransform)lastSelectedBtn_.transform).sizeDelta = unselectedSize;
            }
            if (this.selectedImg != null && setImage)
            {
                lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = this.unselectedImg;
            }
            if (this.setColor)
            {
                lastSelectedBtn_.gameObject.GetComponentInChildren<Text>().color = this.unselectedColor;
            }
            if(setTextSize)
            {
                lastSelectedBtn_.gameObject.GetComponentInChildren<Text>().fontSize = this.unselectedTextSize;
            }
        }

        if (setSize)
        {
            ((RectTransform)tabBtn.transform).sizeDelta = selectedSize;
        }
        if (this.unselectedImg != null && setImage)
        {
            tabBtn.gameObject.GetComponent<Image>().sprite = this.selectedImg;
        }
        if (this.setColor)
        {
            tabBtn.gameObject.GetComponentInChildren<Text>().color = this.selectedColor;
        }
        if (setTextSize)
        {
            tabBtn.gameObject.GetComponentInChildren<Text>().fontSize = selectedTextSize;
        }

        if (fx_ != null)
        {
            fx_.SetParent(tabBtn.transform, false);
        }

        // listTrans_ is moved last among its siblings before the tab is, so if both share a parent
        // and setLast is on, the tab draws above the list.
        if (listTrans_ != null)
        {
            listTrans_.SetAsLastSibling();
        }

        if (setLast)
        {
            tabBtn.transform.SetAsLastSibling();
        }
        lastSelectedBtn_ = tabBtn;
    }

    /// <summary>
    /// Constructor values are only defaults; values serialized in the inspector replace them when
    /// the object is loaded.
    /// </summary>
    protected PRIVORATabs() : base()
    {
        setColor = true;
        selectedColor = Color.white;
        unselectedColor = new Color(0.1882353f, 0.5411765f, 0.7921569f, 1.0f);
        setImage = true;
        setSize = true;
        selectedSize = new Vector2(148, 84);
        unselectedSize = new Vector2(134, 84);
        setLast = true;

        selectedTextSize = 22;
        unselectedTextSize = 26;
    }
}
