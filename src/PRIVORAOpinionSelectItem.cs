/*
 * One entry in the conversation list of the mail board's suggestion panel. LoadData stores the
 * conversation id and the board, and labels the entry as a new conversation, the current one, or a
 * timestamp. Clicking an entry switches the board's selection. The current or new conversation
 * shows the club's live message list. A past conversation is fetched once through
 * PRIVORAGetSuggestionInfoWrapper with isCurrent false, cached in infos_, and handed to the board
 * as history.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOpinionSelectItem : MonoBehaviour
{
	[SerializeField]
	protected Text timeText_;
	[SerializeField]
	protected GameObject select_;
	[SerializeField]
	protected Button selectBtn_;

	PRIVORASysMailBoard privoRaSysMailBoard_;
	public PRIVORASuggestionId suggestionId_;
    List<PRIVORASuggestionInfo> infos_;

    /// <summary>
    /// Holds the running fetch so a repeated click can stop it before starting another.
    /// </summary>
    IEnumerator reloadSuggestionInfoIEnumerator_;

    protected void Awake()
    {
        selectBtn_.onClick.AddListener(SelectClick);
    }

    public void LoadData(PRIVORASuggestionId suggestionId, PRIVORASysMailBoard privoRaSysMailBoard)
    {
        suggestionId_ = suggestionId;
        privoRaSysMailBoard_ = privoRaSysMailBoard;
        if (suggestionId_ != null)
        {
            // Id 0 stands for the entry that starts a new conversation.
            if (suggestionId_.Id == 0)
            {
                timeText_.text = "发起新对话";
            }
            else
            {
                // Status 0 marks the ongoing conversation. Other entries show their date and time
                // on two lines.
                timeText_.text = suggestionId_.status == 0 ? "当前对话" : suggestionId_.time.ToString("yyyy/MM/dd\nHH:mm:ss");
            }
            select_.SetActive(suggestionId_.status == 0);
        }
    }

    private void SelectClick()
    {
        // Acts only when the board already has a selected item holding a different Id, so clicking
        // the selected entry again does nothing.
        if (privoRaSysMailBoard_.lastOpinionSelectItem != null && privoRaSysMailBoard_.lastOpinionSelectItem.suggestionId_.Id != suggestionId_.Id)
        {
            select_.SetActive(true);
            privoRaSysMailBoard_.ChangeSelect(this);
            // Both the new-conversation entry and an ongoing conversation use the club's live
            // message list instead of a fetch.
            if (suggestionId_.Id == 0 || (suggestionId_.Id > 0 && suggestionId_.status == 0))
            {
                privoRaSysMailBoard_.LoadCurrentSuggestionInfos(DFCGM.current.PRIVORAPlayerClub.suggestionInfos, true);
            }
            else
            {
                // Stops a previous fetch from this entry so two coroutines cannot both deliver
                // history to the board.
                if (reloadSuggestionInfoIEnumerator_ != null)
                    StopCoroutine(reloadSuggestionInfoIEnumerator_);
                reloadSuggestionInfoIEnumerator_ = reloadSuggestionInfo();
                StartCoroutine(reloadSuggestionInfoIEnumerator_);
            }
        }
    }

    IEnumerator reloadSuggestionInfo()
    {
        // A cached non-empty list is reused. An empty result is not cached, so the next click
        // fetches again.
        if (infos_ == null || infos_.Count == 0)
        {
            PRIVORAGetSuggestionInfoWrapper _suggestionInfoWrapper = new PRIVORAGetSuggestionInfoWrapper();
            _suggestionInfoWrapper.suggestionId = suggestionId_.Id;
            _suggestionInfoWrapper.isCurrent = false;
            yield return StartCoroutine(_suggestionInfoWrapper.sync());
            // On a server error the coroutine ends without updating the board, so the previous
            // view stays.
            if (_suggestionInfoWrapper.hasServerError)
                yield break;
            _suggestionInfoWrapper.syncToMemory();
            infos_ = _suggestionInfoWrapper.suggestionInfo.ToList();
            _suggestionInfoWrapper = null;
        }
        privoRaSysMailBoard_.LoadHistorySuggestionInfos(infos_);
    }

    public void HideSelect()
    {
        select_.SetActive(false);
    }
}
