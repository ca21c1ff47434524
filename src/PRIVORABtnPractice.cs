/*
 * Practice-mode entry button. Awake can swap both backgrounds to iosReviewImg, and the click
 * coroutine checks the qualification and waiting state before it opens the practice board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORABtnPractice : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    protected Image bgImage;
    [SerializeField]
    protected Image bg2Image;

    public Sprite iosReviewImg;
    protected override void Awake()
    {
        base.Awake();
        if (CMM.current.getDebugState())
        {
            bgImage.sprite = iosReviewImg;
            bg2Image.sprite = iosReviewImg;
        }
    }

    protected override IEnumerator SyncClick()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) //是否具备排位条件
        {
            yield break;
        }

        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(
                DFCI.DFClocalize("已经在排位中"), 1.5f);
            yield break;
        }

        CMM.current.ui.show<PRIVORAPracticeBoard>("Prefabs/UI/Practice/");

        // Records the same board name and prefab path passed to show above, so both must change
        // together if the board moves.
        DFCGM.current.lastShowBoard = "PRIVORAPracticeBoard";
        DFCGM.current.lastShowBoardPath = "Prefabs/UI/Practice/";
    }
}
