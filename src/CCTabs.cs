/*
 * Base class for tab bars whose buttons are CCTabButton children. Awake connects each child's
 * Button to OnTabClick and marks the last one found as selected. Each click gives the previous tab
 * its unselected size, sprite and label color and gives the clicked tab the selected ones. It also
 * moves an optional particle effect under the clicked tab and reorders siblings so that tab draws
 * on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CCTabButton : MonoBehaviour
{
    public Button button;
}

public abstract class CCTabs : CCMaskBehaviour
{
    [SerializeField]
    protected CCTabButton[] tabButtons_;
    [SerializeField]
    protected Transform listTrans_;

    public Color selectedColor = Color.white;
    public Color unselectedColor = new Color(48.0f / 255.0f, 138.0f / 255.0f, 202.0f / 255.0f);
    public Sprite selectedImg;
    public Sprite unselectedImg;
    public Sprite rightselectedImg;
    public Sprite rightunselectedImg;

    [SerializeField]
    protected CCTabButton lastSelectedBtn_;

    private Transform fx_;

    protected CCTabs()
    {
        selectedSize = new Vector2(148f, 84f);
        unselectedSize = new Vector2(134f, 84f);
    }

    protected virtual void Awake()
    {
        tabButtons_ = GetComponentsInChildren<CCTabButton>();
        for (int iter = 0; iter < tabButtons_.Length; ++iter)
        {
            CCTabButton tabBtn = tabButtons_[iter];
            tabBtn.button = tabBtn.gameObject.GetComponent<Button>();
            // tabBtn is declared inside the loop body, so each listener captures its own button,
            // not the last one.
            tabBtn.button.onClick.AddListener(()=>OnTabClick(tabBtn));
            // This overwrites any serialized value, so after the loop the last child tab counts as
            // selected.
            lastSelectedBtn_ = tabBtn;
        }
        if (lastSelectedBtn_ != null &&
            lastSelectedBtn_.transform.GetAnyComponent<ParticleSystem>() != null)
            fx_ = lastSelectedBtn_.transform.GetAnyComponent<ParticleSystem>().transform.parent;
    }

    protected virtual void OnTabClick(CCTabButton tabBtn)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (lastSelectedBtn_ != null)
        {
            (lastSelectedBtn_.transform as RectTransform).sizeDelta = unselectedSize;
            // Tabs whose parent is named "RightContent" use the right-side sprite pair.
            if(lastSelectedBtn_.transform.parent.name == "RightContent")
                lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = rightunselectedImg;
            else
                lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = unselectedImg;
            lastSelectedBtn_.gameObject.GetComponentInChildren<Text>().color = unselectedColor;
        }

        (tabBtn.transform as RectTransform).sizeDelta = selectedSize;
        if(tabBtn.transform.parent.name == "RightContent")
            tabBtn.gameObject.GetComponent<Image>().sprite = rightselectedImg;
        else
            tabBtn.gameObject.GetComponent<Image>().sprite = selectedImg;
        tabBtn.gameObject.GetComponentInChildren<Text>().color = selectedColor;

        if (fx_ != null)
            fx_.SetParent(tabBtn.transform, false);
        // The list moves to the end first and then the tab, so the selected tab draws above the
        // list and the list draws above the other tabs.
        listTrans_.SetAsLastSibling();
        tabBtn.transform.SetAsLastSibling();
        lastSelectedBtn_ = tabBtn;
    }
}
