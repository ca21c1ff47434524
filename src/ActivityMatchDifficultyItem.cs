/*
 * Shows one difficulty entry with its badge sprite and name, and wires its button by comparing the
 * player club's level with the entry's open level. Unlocked entries hide the mask and use the
 * virtual click, which only plays a sound here. The coroutine OnActivityMatchDifficultyItemClick
 * is left for subclasses; it opens a board whose type is named by the stored board enum and passes
 * it the stored data. Locked entries keep the mask visible and show a timed message with a warning
 * sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ActivityMatchDifficultyItem : CCMaskBehaviour {

    [SerializeField]
    protected Image difficultyLevel_;
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button difficultyItemButton_;
    [SerializeField]
    protected Image mask_;
    protected SmallMatchData smallMatchData_;
    private ClassType classType_;
    private SmallMatchBoardType smallMatchBoardType_;
    private SmallMatchBoardItemType smallMatchBoardItemType_;
    protected ActivityMatchBigData activityMatchBigData_;
    public void loadData(ActivityMatchBigData activityMatchBigData, SmallMatchData smallMatchData, SmallMatchBoardType smallMatchBoardType, SmallMatchBoardItemType smallMatchBoardItemType, ClassType classType)
    {
        activityMatchBigData_ = activityMatchBigData;
        smallMatchData_ = smallMatchData;
        classType_ = classType;
        smallMatchBoardType_ = smallMatchBoardType;
        smallMatchBoardItemType_ = smallMatchBoardItemType;
        difficultyLevel_.sprite = CMM.current.ui.createSprite(classType, smallMatchData.badgeId);
        text_.text = smallMatchData.name;
        // Equal levels count as reached: club level 12 with openLevel 12 takes the unlocked path,
        // and level 11 takes the locked one. The check runs once, at load time.
        if(GM.current.playerClub.level >= smallMatchData_.openLevel)
        {
            difficultyItemButton_.onClick.AddListener(click);
            mask_.gameObject.SetActive(false);
        }
        else
        {
            difficultyItemButton_.onClick.AddListener(clickNotReachLevel);
            mask_.gameObject.SetActive(true);
        }
    }

    protected virtual void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    protected IEnumerator OnActivityMatchDifficultyItemClick()
    {
        // Stops without opening a board when no record has been stored.
        if (smallMatchData_ == null) yield break;
        (CMM.current.ui.show(System.Type.GetType(smallMatchBoardType_.ToString())) as SmallMatchBoard).loadData(activityMatchBigData_, smallMatchData_, smallMatchBoardItemType_, classType_);
        yield return new WaitForEndOfFrame();
    }

    protected void clickNotReachLevel()
    {
        CMM.current.ui.showSingletonMessage("俱乐部等级" + smallMatchData_.openLevel + l.localize("可开启比赛"), 1.5f);
        CMM.current.playSoundEffect("Audio/waringEffect");
    }
}
