/*
 * Reward icon that opens a PRIVORACommonTip on click. When LoadData(true) has been called it shows
 * the task points tip; otherwise it shows a tip for the type and id set by one of the loadData
 * overloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PRIVORATaskAwardItem : MonoBehaviour
{
    [SerializeField]
    protected Button tipButton_;

    PRIVORAItemGroupItem itemGroupItem_;

    bool isTaskJifen = false;

    void Start()
    {
        // The tip button is optional; without one, the item never opens a tip.
        if (tipButton_ != null)
        {
            tipButton_.onClick.AddListener(click);
        }
    }

    [IFix.Core.IDTag(0)]
    public void loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        itemGroupItem_ = itemGroupItem;     
    }

    [IFix.Core.IDTag(1)]
    public void loadData(PRIVORAClassType itemType, int itemId)
    {
        // Wraps a bare type and id in a new PRIVORAItemGroupItem, so both overloads lead to the
        // same click path.
        var privoraItem= new PRIVORAItemGroupItem();
        privoraItem.type = itemType;
        privoraItem.id = itemId;
        itemGroupItem_ = privoraItem;
    }
    public void LoadData(bool state)
    {
        isTaskJifen = state;
    }


    protected void click()
    {
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    protected IEnumerator OnTipClick()
    {
        if (isTaskJifen)
        {
            var commonTip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
            commonTip.loadDataTaskjifen();
        }
        else
        {
            // Clicking before any item is loaded opens nothing.
            if (itemGroupItem_ == null)
                yield break;
            
            var commonTip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
            commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);

        }
    }
}
