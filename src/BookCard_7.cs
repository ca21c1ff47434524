/*
 * Sets up one handbook page with eight fixed card ids. Each index i links a card id, a child
 * button and an effect slot. New cards flash briefly, owned cards show their frame, and every
 * button opens the matching card's info board. The slider, claim button and unlock effects then
 * reflect the count and whether the page is finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

using UnityEngine.EventSystems;
public class BookCard_7 : BookCard
{
    [SerializeField]
    protected GameObject CardImage_;

    [SerializeField]
    protected GameObject[] FXs = new GameObject[12];
    public override void loadData(int[] cardids,int count, int[] newPokedex, CardHandBook cardHandBook, int[] finishPokedex)
    {
        // 使用必须按顺序
        card = new int[] { 44, 47, 66, 75, 142, 294, 295, 313};
        cardhandbook_ = cardHandBook;
        finishPokedex_ = finishPokedex;
        Button[] bts = bai_.GetComponentsInChildren<Button>();

        for (int i = 0; i < card.Length; i++)
        {
            for (int j = 0; j < newPokedex.Length ; j++)
            {
                if (card[i] == newPokedex[j])
                {
                    // Only the first eight of the twelve FXs slots can be switched on here,
                    // because the loop runs over card.
                    FXs[i].gameObject.SetActive(true);
                }
            }
        }


        for (int i = 0; i < card.Length; i++)
        {
            // Each listener gets its own copy of i, so button 3 opens card[3] = 75 rather than the
            // value of i when the loop ends.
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
        // With eight cards, a count of 8 fills the slider and meets the count == card.Length
        // checks below.
        slider_.maxValue = card.Length;
        slider_.value = count;
        sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), count, cardhandbook_.cardIds.Length);
        if (count == card.Length)
        {
            Btn_get.gameObject.SetActive(true);
        }
        // If the page's id is in finishPokedex_, the else branch hides the progress and claim
        // controls and shows the card image. Otherwise the count picks between the plain slider
        // and the claimable state with its effects.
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
        // This loop covers all twelve FXs slots, including the four that no card index reaches,
        // and removes each after 3 seconds.
        for (int i = 0; i < FXs.Length; i++)
        {
            UnityEngine.Object.DestroyObject(FXs[i], 3f);
        }
    }

    /// <summary>
    /// Opens the info board for the clicked card id, turns off the back effect and passes this page
    /// to the board through BookLoadDate.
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
