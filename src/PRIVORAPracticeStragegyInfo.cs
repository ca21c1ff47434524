/*
 * Fills a practice strategy card from the strategy entity with the given index: its formation
 * sprite, its name split into level and title, its lineup and a memo that depends on the practice
 * level.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAPracticeStragegyInfo : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image image;

    [SerializeField]
    protected Text level_;

    [SerializeField]
    protected Text title;

    [SerializeField]
    protected Text lineup;

    [SerializeField]
    protected Text memo;

    public void onload(int index, PracticeLevel level)
    {
        PRIVORAStrategy _strategy = PRIVORAEntityFactory.create<PRIVORAStrategy>(index);
        image.sprite = CMM.current.ui.createSprite<PracticeFormation>(_strategy.resId);
        // The name must contain a full-width colon. For example "A：B" gives level_ "A" and title
        // "B", and for "A：B：C" only "A" and "B" are shown.
        string[] _title = _strategy.name.Split('：');
        level_.text = _title[0];
        title.text = _title[1];
        lineup.text = _strategy.lineUp;
        // Low, mid and hight pick memo, memo1 and memo2 in turn. Any other level leaves memo's
        // earlier text in place.
        switch (level)
        {
            case PracticeLevel.low:
                memo.text = _strategy.memo;
                break;
            case PracticeLevel.mid:
                memo.text = _strategy.memo1;
                break;
            case PracticeLevel.hight:
                memo.text = _strategy.memo2;
                break;
        }
    }
}
