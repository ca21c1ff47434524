/*
 * Draws a small card: portrait, a quality frame chosen from the card's computed ability, level
 * text, star count and an optional step border. The one-argument overload uses the card's own
 * steps and star. The longer overload lets callers show other values and hide the border.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小卡片
/// </summary>
public class MiniCardDisplayItem : MonoBehaviour {
    [SerializeField]
    protected Image avatar_;    //球员头像
    [SerializeField]
    protected Image color_;     //品质颜色
    [SerializeField]
    protected Image debris_;
    [SerializeField]
    protected Text level_;      //等级数字
    [SerializeField]
    protected StarProgress stars_;  //星星
    [SerializeField]
    protected Image step_;          //阶数图片


    public void loadData(Card card) {
        loadData(card,card.steps,card.star);
    }

    public void loadData(Card card,int steps,int star,Boolean flagOfStarUpdrade = false) {
     
        // The step layer is built from the steps value. A borderResId of 0 means no border, so the
        // step image is hidden.
        StepsLayer stepsLayer = CCEntityFactory.create<StepsLayer>(steps);       

        avatar_.sprite = CMM.current.ui.createSprite<Card>(card.resId);
        int ability = GM.current.playerClub.getCardFIFAAbility(card,true);
        // The frame sprite is keyed by the computed ability value, not by the card's quality.
        color_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,ability);

        //等级
        level_.text = card.level.ToString();
        //星星初始化几颗
        stars_.value = star;
        //展示阶数
        if (stepsLayer.borderResId == 0) {
            step_.gameObject.SetActive(false);
        }
        else {
            step_.gameObject.SetActive(true);
            step_.sprite = CMM.current.ui.createSprite<StepsLayer>(stepsLayer.borderResId);
        }
        //如果该参数为true则隐藏阶数图
        if (flagOfStarUpdrade) {
            step_.gameObject.SetActive(false);
        }
    }
}
