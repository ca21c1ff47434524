/*
 * Detail panel for a fragment. loadData shows the composite button according to item.isUse and
 * appends the owned and required fragment counts to the attribute text. OnComposite opens or
 * reuses the DebrisBagComposite panel for the same item.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


#region 游戏系统代码类

public class DebrisBagItemDetail : BagItemDetail
{
    [SerializeField]
    protected Button compositeButton_;   //合成按钮

    void Awake()
    {

    }

    public override void loadData(Item item)
    {
        base.loadData(item);
        compositeButton_.gameObject.SetActive(item.isUse);

        // Stays 0 for types outside the three fragment kinds, giving text such as 7/0; an armor
        // fragment with 7 owned and 10 needed reads 7/10.
        int consumeNumber = 0;
        switch (item.type)
        {
            case ClassType.ArmorDebris:
                consumeNumber = (item_ as ArmorDebris).consumeNumber;
                break;
            case ClassType.ConsumeItemDebris:
                consumeNumber = (item_ as ConsumeItemDebris).consumeNumber;
                break;
            case ClassType.DesignScrollDebris:
                consumeNumber = (item_ as DesignScrollDebris).consumeNumber;
                break;
        }

        var str = "合成需要碎片: " + item.number + "/" + consumeNumber;

        // Appended after whatever base.loadData wrote, with a blank line between.
        attributeText_.text += "\n\n" + str;
    }

    protected void compositeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");


        StartCoroutine(OnComposite());
    }

    protected IEnumerator OnComposite()
    {
        if (item_ == null)
        {
            yield break;
        }
        Debug.LogError("this.item_   " + item_.isUse);

        // Looks one level above boardParent for an open composite panel and reloads it instead of
        // showing another.
        var itemDebris = boardParent.parent.GetComponentInChildren<DebrisBagComposite>();

        if (itemDebris != null)
        {
            itemDebris.loadData(item_);
        }
        else
        {

            itemDebris = CMM.current.ui.show<DebrisBagComposite>();
            itemDebris.loadData(item_);
        }


        // oldItemNumber comes from the base class; when it is 0 this detail panel hides itself
        // after opening the composite panel.
        if (oldItemNumber == 0)
        {
            this.gameObject.SetActive(false);
        }

        //等待一帧
        yield return new WaitForEndOfFrame();
    }
}

#endregion
