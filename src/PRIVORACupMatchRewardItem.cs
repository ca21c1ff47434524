/*
 * Renders one reward tier: a placement label with an optional trophy sprite, and the tier's items
 * as small display icons. loadData picks one of two label schemes by match type, then starts
 * reload, which spawns one PRIVORADisplayItem per group item. Standard cups label the tiers first,
 * second and third, then brackets of 4–8, 9–16 and so on. Double-row cups add a separate fourth
 * place and shift every bracket one step later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchRewardItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text numberTxt;
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    private Sprite[] img_;
    [SerializeField]
    private Image chapiom_;
    /// <summary>
    /// intdex is the zero-based tier index as passed in by the reward loops, not the placement
    /// itself.
    /// </summary>
    public void loadData(int intdex, PRIVORAItemGroup itemGroup, PRIVORAGameMatchType matchType)
    {
        if(matchType == PRIVORAGameMatchType.CupDoubleRow) { SetDoubleRowLoad(intdex); }
        else {setload(intdex); }
        

        StartCoroutine(reload(itemGroup));
    }
    

    protected IEnumerator reload(PRIVORAItemGroup itemGroup)
    {
        // An empty contexts string means the tier has no items, so nothing is spawned; each
        // spawned item is resized to 40 by 40 to fit the row.
        if (itemGroup.contexts != "")
        {
            for (int i = 0; i < itemGroup.groupItems.Length; i++)
            {
                PRIVORADisplayItem temp = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", contentTrans_);
                temp.loadData(itemGroup.groupItems[i], true);
                temp.ChangeSize(40, 40);
            }
        }
        // All items are spawned before this single yield, so they appear in the coroutine's first
        // step.
        yield return null;
    }

    private void setload(int i)
    {
        // Converts the index to a placement: index 0 becomes 1. Cases 1 to 3 read img_[0] to
        // img_[2], so img_ needs at least three sprites. From case 4 on, the trophy image is
        // hidden and the label names a bracket whose size doubles each step. An index of 9 or more
        // matches no case and leaves the label as it was.
        i++;
        switch (i)
        {
            case 1:
                numberTxt.text = DFCI.MatchCodelocalize("第一名");
                chapiom_.sprite = img_[0];
                break;
            case 2:
                numberTxt.text = DFCI.MatchCodelocalize("第二名");
                chapiom_.sprite = img_[1];
                break;
            case 3:
                numberTxt.text = DFCI.MatchCodelocalize("第三名");
                chapiom_.sprite = img_[2];
                break;
            case 4:
                numberTxt.text = DFCI.MatchCodelocalize("第4-8名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 5:
                numberTxt.text = DFCI.MatchCodelocalize("第9-16名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 6:
                numberTxt.text = DFCI.MatchCodelocalize("第17-32名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 7:
                numberTxt.text = DFCI.MatchCodelocalize("第33-64名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 8:
                numberTxt.text = DFCI.MatchCodelocalize("第65-128名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 9:
                numberTxt.text = DFCI.MatchCodelocalize("第129-256名");
                chapiom_.gameObject.SetActive(false);
                break;
        }
    }


    private void SetDoubleRowLoad(int i)
    {
        // Same index shift as setload, but case 4 is a single fourth place, so the brackets start
        // one step later: index 4 gives 5–8 here, where setload gives 9–16.
        i++;
        switch (i)
        {
            case 1:
                numberTxt.text = DFCI.MatchCodelocalize("第一名");
                chapiom_.sprite = img_[0];
                break;
            case 2:
                numberTxt.text = DFCI.MatchCodelocalize("第二名");
                chapiom_.sprite = img_[1];
                break;
            case 3:
                numberTxt.text = DFCI.MatchCodelocalize("第三名");
                chapiom_.sprite = img_[2];
                break;
            case 4:
                numberTxt.text = DFCI.MatchCodelocalize("第四名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 5:
                numberTxt.text = DFCI.MatchCodelocalize("第5-8名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 6:
                numberTxt.text = DFCI.MatchCodelocalize("第9-16名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 7:
                numberTxt.text = DFCI.MatchCodelocalize("第17-32名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 8:
                numberTxt.text = DFCI.MatchCodelocalize("第33-64名");
                chapiom_.gameObject.SetActive(false);
                break;
            case 9:
                numberTxt.text = DFCI.MatchCodelocalize("第65-128名");
                chapiom_.gameObject.SetActive(false);
                break;
        }
    }

}
