/*
 * Fills a panel with the player cards recommended for an attack tactic. LoadData looks up a
 * recommendation entity by the tactic's integer value and writes a localized description
 * containing its name. It then clears the content container and starts IELoadData, which gets the
 * club's cards for the recommended ids. Those cards are ordered by FIFAAbility, highest first, and
 * one card item is created per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORATacticsCardRecommendBoard : PRIVORAMaskBehaviour
{
	[SerializeField]
    protected Text desc_;

    [SerializeField]
    protected RectTransform contentTrans_;

    private PRIVORATacticsCardRecommend tacticsCardRecommend;

    void Start()
    {
        
    }

    public void LoadData(PRIVORATacticsAttackType newTacticsAttackId)
    {
        // The enum is cast to int to select the entry; when it is null, the earlier description
        // and cards stay on screen.
        tacticsCardRecommend = PRIVORAEntityFactory.create<PRIVORATacticsCardRecommend>((int)newTacticsAttackId);
        if (tacticsCardRecommend != null)
        {
            desc_.text = string.Format(DFCI.DFClocalize("您当前使用的是{0}战术，根据此战术推荐您优先购买以下球员。"), tacticsCardRecommend.name);
            // Old items are removed first, so a new tactic does not add its cards after the
            // previous tactic's cards.
            UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
            StartCoroutine(IELoadData(tacticsCardRecommend));
        }
    }

    IEnumerator IELoadData(PRIVORATacticsCardRecommend tacticsCardRecommend)
    {
        var cards = DFCGM.current.PRIVORAPlayerClub.getCards(tacticsCardRecommend.tacticsCardIds);
        if(cards != null && cards.Length > 0)
        {
            var cardsSortByAbility = cards.OrderByDescending(a => a.FIFAAbility).ToArray();
            for (int i = 0, imax = cardsSortByAbility.Length; i < imax; i++)
            {
                if (cardsSortByAbility[i] != null)
                {
                    var cardAll = CMM.current.ui.show<PRIVORACardAllItem>("Prefabs/UI/CardAll/", contentTrans_);
                    cardAll.loadData(cardsSortByAbility[i]);
                    if (DFCGM.current.PRIVORAPlayerClub.bannedCardIds!= null)
                    {
                        // Reset receives true when this card's id is in the club's banned list.
                        cardAll.Reset(DFCGM.current.PRIVORAPlayerClub.bannedCardIds.Contains(cardsSortByAbility[i].id));
                    }
                    
                    cardAll.parentBoard_ = gameObject;
                    // Yielding here spaces out the prefab instantiation, one card item per frame.
                    yield return new WaitForEndOfFrame();
                }
            }
        }
    }
    

}
