/*
 * Shows a card's step upgrade: before and after card views, ability values multiplied by 7, and
 * any skill the upgrade unlocked. loadData runs IEloadData as a coroutine. When
 * CCGlobalVariable.isNeedReturnEnchance_ is set, the card is still at its old step. In that case
 * the new ability comes from the CardStepsUpgradeWrapper delivery and is sent to the server, first
 * for the card and then for both lineups, each request waiting for the previous one. The skill
 * section is shown only if some skill level went from 0 to 1.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 卡片升级板块
/// </summary>
public class StepUpgradeBoard : CCMaskBehaviour
{
    [SerializeField]
    private RectTransform grid_;

    [SerializeField]
    private MiniCardDisplayItem cardFrom_;

    [SerializeField]
    private MiniCardDisplayItem cardTo_;

    [SerializeField]
    private Text abilityTextFrom_;

    [SerializeField]
    private Text abilityTextTo_;

    [SerializeField]
    private Image newAvatar_;

    [SerializeField]
    private Text newSkillName_;

    [SerializeField]
    private Text newSkillDes_;

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="card">Card.</param>
    /// <param name="oldSkillLevels">旧的技能等级</param>
    public void loadData(Card card, int oldAbilityValue, int[] oldSkillLevels)
    {
        StartCoroutine(IEloadData(card,oldAbilityValue,oldSkillLevels));
        
    }

    IEnumerator IEloadData(Card card, int oldAbilityValue, int[] oldSkillLevels)
    {
        
        if(!CCGlobalVariable.isNeedReturnEnchance_)
        {
            // Here the card already has its new step, so the before view uses steps - 1 and the
            // after view uses steps.
            cardFrom_.loadData(card, card.steps - 1, card.star, false);
            cardTo_.loadData(card, card.steps, card.star, false);
            abilityTextFrom_.text = (oldAbilityValue * 7).ToString();
            abilityTextTo_.text = (card.abilityValue * 7).ToString();
        }
        else
        {
            cardFrom_.loadData(card, card.steps, card.star, false);
            cardTo_.loadData(card, card.steps + 1, card.star, false);
            abilityTextFrom_.text = (oldAbilityValue * 7).ToString();
            var delivery = GM.current.getDelivery<CardStepsUpgradeWrapper>();
            var cardslist = delivery.cards;
            // If no delivered card matches cardId, this empty Card remains, and its
            // newAbilityValue is both shown and sent.
            Card currentcard = new Card();
            for (int i = 0; i < cardslist.Length; i++)
            {
                if (cardslist[i].id == delivery.cardId)
                {
                     currentcard = cardslist[i];
                     break;
                }
            }
            
            abilityTextTo_.text = (currentcard.newAbilityValue * 7).ToString();
            // The card update finishes, including syncToMemory on success, before the lineup
            // request starts.
            yield return StartCoroutine(updateCardAbility(currentcard.id,currentcard.newAbilityValue));
            yield return StartCoroutine(updateLineupAbility());
        }
        
        int nowSKillIndex = -1;
        // oldSkillLevels[i] pairs with the field skillLevel{i+1}, and the first skill that went
        // from 0 to 1 is chosen. For example, old {1,0,0} with current levels 1,1,0 gives
        // nowSKillIndex 2.
        for (var i = 0; i<oldSkillLevels.Length; ++i)
        {
            int skillIndex = i+1;
            var oldLevel = oldSkillLevels[i];
            var currentLevel = card.getValue<int>("skillLevel" + skillIndex);
            if (oldLevel == 0 && currentLevel == 1)
            {
                nowSKillIndex = skillIndex;
                break;
            }
        }

        if (nowSKillIndex > 0)
        {
            SetSkillContentActive(true);
            var cardSkill = CCEntityFactory.create<CardSkill>(card.getValue<int>("skillId" + nowSKillIndex));
            string memo = cardSkill.memo;
       
            // Splitting on brackets gives exactly three parts only when the memo holds one
            // bracketed token. For example, "x [id10023] y" gives the middle part "id10023", and
            // Substring(2, 5) takes "10023" as the buff id.
            string[] newSkillValue = memo.Split(new char[] { '[', ']' });
            string idStr = "";
            int buffId = 0;
            string factor = "";
            string newDes = "";
            if (newSkillValue.Length == 3)
            {
                idStr = newSkillValue[1].Substring(2, 5);
                buffId = int.Parse(idStr);
            }
            // The token is replaced with that buff's factor; when no id was parsed, the
            // description stays empty.
            if (buffId != 0)
            {
                factor = CCEntityFactory.createBySource<Buff>().FirstOrDefault<Buff>(a => a.id == buffId).factor.ToString();
                string findString = "[id" + buffId.ToString() + "]";
                newDes = memo.Replace(findString, factor);
            }

            newAvatar_.sprite = CMM.current.ui.createSprite<CardSkill>(cardSkill.resId);
            newSkillName_.text = string.Format(l.localize("新技能: {0}"),cardSkill.name);
            newSkillDes_.text = newDes;
        }
        else
        {
            SetSkillContentActive(false); 
        }
    }

    void SetSkillContentActive(bool isEnable)
    {
        newAvatar_.gameObject.SetActive(isEnable);
        newSkillName_.gameObject.SetActive(isEnable);
        newSkillDes_.gameObject.SetActive(isEnable);
    }

    IEnumerator updateCardAbility(int cardId,int cardAbility)
    {
        // Each request carries a single card, so both arrays hold one entry at index 0.
        var request = new UpdateCardAbilityWrapper();
        
        if(request.cardIds == null)
        {
            request.cardIds =new int[1];
        }
        if(request.cardAbilitys == null)
        {
            request.cardAbilitys = new int[1];
        }
        request.cardIds[0] = cardId;
        request.cardAbilitys[0] =cardAbility;
        yield return StartCoroutine(request.sync());

        // Memory is updated only when the server reported no error.
        if (request.hasServerError)
            yield break;
        
        request.syncToMemory();
    }

    IEnumerator updateLineupAbility()
    {
        var request = new UpdateLineupAbilityWrapper();

        // Argument 1 fills the guest total and argument 0 the home total.
        request.guestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
        request.homeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        yield return StartCoroutine(request.sync());

        if (request.hasServerError)
            yield break;

        request.syncToMemory();
    }
}
