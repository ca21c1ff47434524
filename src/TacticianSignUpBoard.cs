/*
 * LoadData must run before a click: it keeps the contest wrapper and shows its diamond cost, and
 * signUp does nothing while that wrapper is null. A click sends the player club's id and the
 * wrapper's cupMatch. On success it marks the wrapper joined, opens the main board with it and
 * closes this one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sign-up board of the tactician contest: shows the entry cost and signs the club up
/// (TacticianSignUpWrapper), then opens the contest's main board.
/// </summary>
public class TacticianSignUpBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text costText_;
    [SerializeField]
    protected Button signUpButton_;

    private TacticianWrapper tacticianWrapper_;
    /// <summary>
    /// Guards against overlapping sign-up requests; it is reset only on a server error, since on
    /// success the board closes.
    /// </summary>
    private bool isExe;

    void Start()
    {
        signUpButton_.onClick.AddListener(signUpClick);
    }

    public void LoadData(TacticianWrapper tacticianWrapper)
    {
        tacticianWrapper_ = tacticianWrapper;
        costText_.text = tacticianWrapper.costDiamond.ToString();
    }

    private void signUpClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(signUp());
    }

    private IEnumerator signUp()
    {
        if (isExe || tacticianWrapper_ == null)
        {
            yield break;
        }
        isExe = true;
        TacticianSignUpWrapper wrapper = new TacticianSignUpWrapper();
        wrapper.clubId = GM.current.playerClub.id;
        wrapper.cupMatch = tacticianWrapper_.cupMatch;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        wrapper.syncToMemory();
        // Set locally so the main board gets the joined state without a new request.
        tacticianWrapper_.isJoin = 1;
        CMM.current.ui.show<TacticianMainBoard>().LoadData(tacticianWrapper_);
        transform.CCClose(true);
    }
}
