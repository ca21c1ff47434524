//球队阵型
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps the lineup's formation through the club's formation list with the left and right buttons,
/// and opens ChangeFormationBoard from the change button.
/// </summary>
public class ChangeFormation : MonoBehaviour
{
    LineupBoard lineupBoard_;
    [SerializeField]
    private Button goLeftButton_;
    [SerializeField]
    private Button goRightButton_;
    [SerializeField]
    private Button changeFormationButton_;

    private Lineup lineup_;
    //正常时true，对战结果或回放时false
    private bool isSaveServer_;

    /// <summary>
    /// Stays false while a save coroutine runs, so goLeft and goRight ignore clicks until the save
    /// finishes or the server returns an error.
    /// </summary>
    bool tappEnabled = true;//能否点击按钮

    /// <summary>
    /// Position in GM.current.playerClub.formationIds of the formation currently shown.
    /// </summary>
    private int currentIndx_ = 0;

    void Start()
    {
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(transform);
        lineup_ = lineupBoard_.getLineupData();
        isSaveServer_ = lineupBoard_.IsSaveServer();

        goLeftButton_.onClick.AddListener(goLeft);
        goRightButton_.onClick.AddListener(goRight);
        changeFormationButton_.onClick.AddListener(changeFormation);

        // If the lineup's formationId is not in the list, currentIndx_ stays 0, so the first right
        // press moves to index 1.
        for (int i = 0; i < GM.current.playerClub.formationIds.Length; i++)
        {
            if(GM.current.playerClub.formationIds[i] == lineup_.formationId)
            {
                currentIndx_ = i;
                break;
            }
        }
        // Passing the lineup's own id does nothing here, because loadFormation only acts when the
        // id differs from lineup_.formationId.
        loadFormation(lineup_.formationId);

        // The red point shows only when the notify flag is set and the board is not in a match
        // mode (LineupMatchType.None).
        changeFormationRedPoint_.SetActive(CCGlobalVariable.notifyLineupFormation && lineupBoard_.getLineupMatchType() == LineupMatchType.None);
    }

    //加载阵型信息（修改阵型数据）
    private void loadFormation(int id)
    {
        //阵型改变时（变为新的阵型）
        if (id != lineup_.formationId)
        {
            // The server path is used in normal mode, and the local path for battle results or
            // replays.
            if (isSaveServer_)
            {
                StartCoroutine(saveToServer(id));
            }
            else
            {
                StartCoroutine(saveToLocal(id));
            }
        }
    }

    //保存到服务器
    IEnumerator saveToServer(int id)
    {
        //點擊按鈕暫時失效
        tappEnabled = false;

        var setLineupFormation = new SetLineupFormationWrapper();
        if(GM.current.playerClub.isGuest)
        {
            // The server request marks a guest club with 1 and a home club with 0.
            setLineupFormation.homeOrGuest = 1;
        }
        else
        {
            setLineupFormation.homeOrGuest = 0;
        }
        setLineupFormation.isAlreadyCopyLineup = GM.current.playerClub.isAlreadyCopyLineup;
        setLineupFormation.formationId = id;

        yield return StartCoroutine(setLineupFormation.sync());

        // On a server error, taps are enabled again and lineup_.formationId keeps its old value.
        if (setLineupFormation.hasServerError)
        {
            tappEnabled = true;
            yield break;
        }
        setLineupFormation.syncToMemory();
        lineup_.formationId = id;

        // The half-second pause runs before card positions are refreshed and taps are enabled
        // again.
        yield return new WaitForSeconds(0.5f);


        lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();
        tappEnabled = true;
    }

    //保存到本地
    IEnumerator saveToLocal(int id)
    {
        //點擊按鈕暫時失效
        tappEnabled = false;

        //local save process
        lineup_.formationId = id;

        yield return new WaitForSeconds(0.5f);
        lineupBoard_.tacticAndFormationArea.OnCardPositionChanged();
        tappEnabled = true;
    }

    //向左
    void goLeft()
    {
        if (!tappEnabled)
        {
            return;
        }
        
        // Wraps around to the end, e.g. with 4 formations index 0 becomes -1 and then 3.
        currentIndx_--;

        if(currentIndx_ < 0)
        {
            currentIndx_ = GM.current.playerClub.formationIds.Length - 1;
        }

        loadFormation(GM.current.playerClub.formationIds[currentIndx_]);

        // The sound plays even when loadFormation finds the same id and does nothing.
        CMM.current.playSoundEffect("Audio/changeFormation");
    }

    //向右
    void goRight()
    {
        if (!tappEnabled)
        {
            return;
        }

        currentIndx_++;
        // Wraps around to the start, e.g. with 4 formations index 3 becomes 4 and then 0.
        if(currentIndx_ >= GM.current.playerClub.formationIds.Length)
        {
            currentIndx_ = 0;
        }

        loadFormation(GM.current.playerClub.formationIds[currentIndx_]);

        CMM.current.playSoundEffect("Audio/changeFormation");
    }


    //更换阵型
    void changeFormation()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        lineupBoard_.hideSameImage();
        // Opens the board under the great-grandparent transform and gives it this transform as
        // boardParentChangeFormation_.
        CMM.current.ui.show<ChangeFormationBoard>(transform.parent.parent.parent).boardParentChangeFormation_ = this.transform;
        // The notify flag is cleared once, and the cleared state is written to disk data keyed by
        // channel, area and account.
        if (CCGlobalVariable.notifyLineupFormation)
        {
            CCGlobalVariable.notifyLineupFormation = false;
            changeFormationRedPoint_.SetActive(CCGlobalVariable.notifyLineupFormation);

            GM.current.UpdateLineupDiskData(
                CMM.current.gameConfig.channelId,
                CMM.current.user.areaId,
                CMM.current.user.accountId
            );
        }
    }

    [SerializeField]
    protected GameObject changeFormationRedPoint_;
}
