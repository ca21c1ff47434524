/*
 * Drives one card fetter tab. SetFetter stores the fetter and writes its name into both labels,
 * and isSelect toggles the selection marker. getCards and allCardsLength share a lazily loaded
 * allCards array, so the factory is read once per instance. Both overwrite selectedCards with the
 * cards whose displayLevelLimit is 1 and whose id is in the fetter's cardIdGroup.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORACardAllTabFetter : MonoBehaviour
{
    public Button button;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text selectName_;
    [SerializeField]
    protected GameObject select_;

    //全部卡牌缓存
    private PRIVORACard[] allCards;
    //筛选出的卡牌
    private PRIVORACard[] selectedCards;

    private PRIVORACardFetter privoRaCardFetter_;
    /// <summary>
    /// Must be called before getCards, allCardsLength or the text getters, which all read
    /// privoRaCardFetter_.
    /// </summary>
    public void SetFetter(PRIVORACardFetter privoRaCardFetter)
    {
        privoRaCardFetter_ = privoRaCardFetter;

        // The normal label and the selected label both show the same fetter name.
        name_.text = privoRaCardFetter.name;
        selectName_.text = privoRaCardFetter.name;
    }

    public void isSelect(bool state)
    {
        select_.SetActive(state);
    }

    public PRIVORACard[] getCards()
    {
        if (allCards == null)
        {
            allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        }

        // Sorted by FIFAAbility, highest first; the result is also kept in selectedCards.
        selectedCards = allCards.Where(
         a => a.displayLevelLimit == 1 && privoRaCardFetter_.cardIdGroup.Contains(a.id)
     ).OrderByDescending(a => a.FIFAAbility).ToArray();
        return selectedCards;
    }

    /// <summary>
    /// 一共几张卡
    /// </summary>
    /// <returns></returns>
    public int allCardsLength()
    {
        // Loads allCards on first use, the same way getCards does.
        if (allCards == null)
        {
            allCards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        }
        // Uses the same filter as getCards but skips sorting, since only the count is used.
        selectedCards = allCards.Where(
            a => a.displayLevelLimit == 1 && privoRaCardFetter_.cardIdGroup.Contains(a.id)
        ).ToArray();


        int len = selectedCards.Length;
        return len;
    }

    public string showSelectMemo()
    {
        // Puts the fetter name on the first line, then the fetter memo for index 0 below it.
        return privoRaCardFetter_.name + "\n" + privoRaCardFetter_.cardfetterMemo(0);
    }
    /// <summary>
    /// 显示要写哪个切换的名字对应着再上面的showSelectName中的文字上
    /// </summary>
    /// <returns></returns>
    public string showSelectName()
    {
        return privoRaCardFetter_.name;
    }
}
