/*
 * Fills one handbook page with a fixed list of card ids, a set of buttons and a set of effect
 * objects that share an index, so that card[i], bts[i] and FXs[i] refer to the same slot. loadData
 * marks newly gained cards with an effect, shows owned cards, wires each button to open that
 * card's info board, and then sets the progress slider, the claim button and the unlock effects by
 * how many cards are held and whether the page is already finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

using UnityEngine.EventSystems;
public class BookCard_6 : BookCard
{
    [SerializeField]
    protected GameObject CardImage_;

    [SerializeField]
    protected GameObject[] FXs = new GameObject[12];
    public override void loadData(int[] cardids,int count, int[] newPokedex, CardHandBook cardHandBook, int[] finishPokedex)
    {
        // 使用必须按顺序
        card = new int[] { 45, 61, 77, 79, 91, 120, 140, 149, 163, 255, 274, 331};
        cardhandbook_ = cardHandBook;
        finishPokedex_ = finishPokedex;
        // GetComponentsInChildren returns buttons in hierarchy order, so the child buttons under
        // bai_ must be laid out in the same order as card and number at least card.Length, or
        // bts[i] throws.
        Button[] bts = bai_.GetComponentsInChildren<Button>();

        for (int i = 0; i < card.Length; i++)
        {
            for (int j = 0; j < newPokedex.Length ; j++)
            {
                if (card[i] == newPokedex[j])
                {
                    FXs[i].gameObject.SetActive(true);
                }
            }
        }


        for (int i = 0; i < card.Length; i++)
        {
            // The loop variable is copied so each listener keeps its own slot; capturing i
            // directly would make every button open card[12], which is out of range.
            int index = i;
            for (int j = 0; j < cardids.Length; j++)
            {
               if (card[i] == cardids[j])
                {
                    bts[i].transform.parent.GetComponent<Image>().enabled = true;
                }
            }
            bts[i].onClick.AddListener(() => { Btn_click(card[index]); });
        }
        slider_.maxValue = card.Length;
        slider_.value = count;
        sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), count, cardhandbook_.cardIds.Length);
        if (count == card.Length)
        {
            Btn_get.gameObject.SetActive(true);
        }
        // There are three states. Not finished and short of 12 cards shows only the slider. Not
        // finished with all 12 cards shows the claim button, its upgrade effect and the unlock
        // effect. Finished hides the slider and button and shows the card image.
        if (!finishPokedex_.Contains(cardhandbook_.id))
        {
            if (count != card.Length)
            {
                slider_.gameObject.SetActive(true);
                Btn_get.gameObject.SetActive(false);
                CardImage_.SetActive(false);
                JieSuoFx_.SetActive(false);
            }
            if (count == card.Length)
            {
                slider_.gameObject.SetActive(true);
                Btn_get.gameObject.SetActive(true);
                CMM.current.ui.show<StepUpgradeFX>(Btn_get.transform);
                CardImage_.SetActive(false);
                JieSuoFx_.SetActive(true);
            }
        }
        else
        {
            slider_.gameObject.SetActive(false);
            Btn_get.gameObject.SetActive(false);
            CardImage_.gameObject.SetActive(true);
            JieSuoFx_.SetActive(false);
        }
        // Each effect is destroyed after 3 seconds, so the new-card highlights play only briefly.
        for (int i = 0; i < FXs.Length; i++)
        {
            UnityEngine.Object.DestroyObject(FXs[i], 3f);
        }
    }

    /// <summary>
    /// Plays the click sound, builds a Card entity from the id and opens its info board under this
    /// page. The back effect is switched off before the board is handed this page through
    /// BookLoadDate.
    /// </summary>
    private void Btn_click(int id)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var card = CCEntityFactory.create<Card>(id);
        ItemBagSoulStoneBallerInfoBoard cardinfo = CMM.current.ui.show<ItemBagSoulStoneBallerInfoBoard>(transform);
        OnOrOffBackFx(false);
        cardinfo.BookLoadDate(card, this);


    }
}
