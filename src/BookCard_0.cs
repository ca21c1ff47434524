/*
 * Collection page with thirteen card slots. loadData sets the id list, turns on an effect for each
 * new id, shows owned ids by enabling the slot's parent Image, and wires each slot to open a
 * detail board. It then sets the progress slider, the reward button and the finished-card image
 * from count and finishPokedex.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniLinq;

public class BookCard_0 : BookCard
{
    [SerializeField]
    protected GameObject[] FXs = new GameObject[13];

    [SerializeField]
    protected GameObject CardImage_;
    //前12按钮
    public override void loadData(int[] cardids, int count, int[] newPokedex, CardHandBook cardHandBook, int[] finishPokedex)
    {
        card = new int[] { 32, 37, 43, 56, 80, 103, 114,139,145,151,176,236,183 };
        cardhandbook_ = cardHandBook;
        finishPokedex_ = finishPokedex;

        // Buttons under bai_ are matched to ids by position, so there must be at least 13 of them
        // in the same order as card.
        var all = bai_.GetComponentsInChildren<Button>();

        for (int i = 0; i < card.Length; i++)
        {
            foreach (var newId in newPokedex)
            {
                if (card[i] == newId)
                {
                    // FXs is indexed by the same slot position, so its 13 entries line up with
                    // card.
                    FXs[i].gameObject.SetActive(true);
                }
            }
        }
        for (int i = 0; i < card.Length; i++)
        {
            // Each closure needs its own copy of i; if it captured i itself, every click after the
            // loop would read card[13].
            int index = i;
            foreach (var id in cardids)
            {
                if (card[i] == id)
                {
                    all[i].transform.parent.GetComponent<Image>().enabled = true;
                }
            }
            all[i].onClick.AddListener(() =>
            {
                Btn_click(card[index]);
            });
        }
        //图鉴获得数量计算
        slider_.maxValue = card.Length;
        // With 5 owned, the slider shows 5 of 13, while the text uses cardhandbook_.cardIds.Length
        // as the total.
        slider_.value = count;
        //计算碎片收集显示数量
        sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), count, cardhandbook_.cardIds.Length);
        //如果全部收集则显示领取按钮
        if (count == card.Length)
        {
            Btn_get.gameObject.SetActive(true);
        }
        // A handbook listed in finishPokedex_ shows only the card image. Otherwise a count of 13
        // shows the get button, StepUpgradeFX and the unlock effect, and any lower count hides
        // them.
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

        for (int i = 0; i < FXs.Length; i++)
        {
            // Every effect object is destroyed 3 seconds after loading, whether it was activated
            // or not.
            DestroyObject(FXs[i], 3);
        }
    }

    void Btn_click(int id)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var card = CCEntityFactory.create<Card>(id);
        var board = CMM.current.ui.show<ItemBagSoulStoneBallerInfoBoard>(transform);
        OnOrOffBackFx(false);
        board.BookLoadDate(card, this);
    }
}
