using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A prize of the super draw turntable: the item with its score, or its score multiplier above 1,
/// on the background of its score level.
/// </summary>
public class TurntableSuperRewardItemCell : DisplayItem
{
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text score_;
    [SerializeField]
    protected Text scoreMultiple_;
    [SerializeField]
    protected Image bg_;
    [SerializeField]
    protected Sprite[] bgSprite_;

    public ItemGroupItem ItemGroupItem_;
    public TurnTableExtraInfo extraInfo_;

    public void loadScoreData(ItemGroupItem itemGroupItem, TurnTableExtraInfo extraInfo)
    {
        // Base item data is loaded first, then the name and score texts are set from the
        // turntable values.
        loadData(itemGroupItem);
        Changecount();

        ItemGroupItem_ = itemGroupItem;
        extraInfo_ = extraInfo;

        name_.text = nameTxt;
        score_.text = extraInfo.score + "分";
        // Exactly one of the two labels shows: the multiplier above 1, the plain score at 1 or
        // below.
        scoreMultiple_.gameObject.SetActive(extraInfo.scoreMultiple > 1f);
        score_.gameObject.SetActive(extraInfo.scoreMultiple <= 1f);
        scoreMultiple_.text = "积分x" + extraInfo.scoreMultiple;
        // Score levels start at 4: level 4 takes the first background sprite, level 5 the second.
        bg_.sprite = bgSprite_[extraInfo.scoreLevel - 4];
    }
}
