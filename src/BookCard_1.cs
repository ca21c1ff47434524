/*
 * Collection page with fourteen card slots. loadData fixes the id order, lights an effect for each
 * newly gained id, and reveals owned slots through the parent Image of the matching button. It
 * hooks every slot to a detail board, then sets the slider, the reward button and the card image
 * from count and the finished list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniLinq;

public class BookCard_1 : BookCard
{

    [SerializeField]
    protected GameObject[] FXs = new GameObject[14];

    [SerializeField]
    protected GameObject CardImage_;
    //前12按钮
    public override void loadData(int[] cardids, int count, int[] newPokedex, CardHandBook cardHandBook, int[] finishPokedex)
    {
        card = new int[] { 31, 32, 33, 36, 37, 39, 45, 52, 56, 71, 77, 89, 287, 47 };
        cardhandbook_ = cardHandBook;
        finishPokedex_ = finishPokedex;

        // Slot i is the i-th Button found under bai_, so that object needs at least 14 buttons
        // ordered like card.
        var all = bai_.GetComponentsInChildren<Button>();

        for (int i = 0; i < card.Length; i++)
        {
            foreach (var newId in newPokedex)
            {
                if (card[i] == newId)
                {
                    // FXs shares the slot index, so each of its 14 entries belongs to the id at
                    // the same position.
                    FXs[i].gameObject.SetActive(true);
                }
            }
        }

        for (int i = 0; i < card.Length; i++)
        {
            // The local copy keeps each click bound to its own slot; with the loop variable
            // captured, every handler would see i = 14.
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
        // For example, 7 owned puts the slider at 7 of 14, while the label divides by
        // cardhandbook_.cardIds.Length.
        slider_.value = count;
        //计算碎片收集显示数量
        sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), count, cardhandbook_.cardIds.Length);
        //如果全部收集则显示领取按钮
        if (count == card.Length)
        {
            Btn_get.gameObject.SetActive(true);
        }
        // If this handbook id is in finishPokedex_, only the card image stays visible. If not, a
        // count of 14 shows the get button with StepUpgradeFX and the unlock effect, and anything
        // less keeps them hidden.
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
            // All 14 effect objects are scheduled for destruction after 3 seconds, active or not.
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
