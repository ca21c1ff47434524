/*
 * Shows one item as a selectable tile on a level-up board. loadData stores the item and its parent
 * board, then fills the count, icon, quality border and name. Every frame, Update turns the
 * highlight effect on only while the board's current item is this exact item, and off otherwise. A
 * click plays a sound and starts a coroutine that hands the item to the board's setItemValue.
 * Clicks do nothing until loadData has set an item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class FetterLevelUpDebrisItem : MonoBehaviour
{
	[SerializeField]
	protected Text rewardGroupCountText_;
	
	[SerializeField]
	protected Image rewardGroupImage_;

    [SerializeField]
    protected Image bgBorder_;

    [SerializeField]
	protected Text name_;

    [SerializeField]
    protected GameObject needFX;

    [SerializeField]
    protected Button ItemButton_;

    private Item item_;

    public CardFetterLevelUpBoard boardParent;

    void Start()
    {
        // The listener is added in Start, so it may fire before loadData; OnItemClick ignores
        // clicks while no item is set.
        ItemButton_.onClick.AddListener(click);
    }

    public void loadData(Item item, CardFetterLevelUpBoard cardFetterLevelUpBoard)
    {
        item_ = item;
        boardParent = cardFetterLevelUpBoard;
        rewardGroupCountText_.text = item.number.ToString();
        rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.FetterLevelUpDebris, item.resId);
        bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        name_.text = item.name;
    }

    private void Update()
    {
        if (boardParent != null && item_ != null)
        {
            // This is a reference comparison, so an equal but separate Item object does not light
            // the effect.
            if (boardParent.item_ == item_)
            {
                if (needFX != null)
                {
                    needFX.SetActive(true);
                }
            }
            else if (needFX != null)
            {
                needFX.SetActive(false);
            }
        }
    }


    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(OnItemClick());
    }

    protected IEnumerator OnItemClick()
    {
        if(item_ != null)
        {
            CardFetterLevelUpBoard cardFetterLevelUpBoard = boardParent.GetComponent<CardFetterLevelUpBoard>();
            if(cardFetterLevelUpBoard != null)
            {
                cardFetterLevelUpBoard.setItemValue(item_);
            }

            // The board is already updated before this yield, and nothing runs after it.
            yield return new WaitForEndOfFrame();
        }
    }
}
