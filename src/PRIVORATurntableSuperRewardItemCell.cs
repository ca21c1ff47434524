/*
 * Reward cell for the super turntable that adds score display to the base item cell. It loads the
 * item through the base, keeps the item and its extra info, then shows either the score or the
 * score multiplier.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PRIVORATurntableSuperRewardItemCell : PRIVORADisplayItem
{
    [SerializeField]
    protected Text score_;
    [SerializeField]
    protected Text scoreMultiple_;
    [SerializeField]
    protected Image bg_;
    [SerializeField]
    protected Sprite[] bgSprite_;

    public PRIVORAItemGroupItem ItemGroupItem_;
    public PRIVORATurnTableExtraInfo extraInfo_;

    public void loadScoreData(PRIVORAItemGroupItem itemGroupItem, PRIVORATurnTableExtraInfo extraInfo)
    {
        loadData(itemGroupItem, true, false);
        Changecount();

        ItemGroupItem_ = itemGroupItem;
        extraInfo_ = extraInfo;

        name_.text = nameTxt;
        score_.text = extraInfo.score + "分";
        scoreMultiple_.gameObject.SetActive(extraInfo.scoreMultiple > 1f);
        score_.gameObject.SetActive(extraInfo.scoreMultiple <= 1f);
        scoreMultiple_.text = "积分x" + extraInfo.scoreMultiple;
        // Index is scoreLevel minus 4, so level 4 uses bgSprite_[0] and level 6 uses bgSprite_[2].
        bg_.sprite = bgSprite_[extraInfo.scoreLevel - 4];
    }
}
