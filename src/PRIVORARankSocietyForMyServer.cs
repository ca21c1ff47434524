/*
 * Shows one guild row in a society ranking list and lets the player apply to or join that guild.
 * load stores the row's data, fills the counts, picks which buttons show and fills the reward
 * container. The click handlers then use the stored id. Apply and Join each send a server request
 * in a coroutine and stop on a server error. Apply then marks the row as applied, while Join
 * closes the enclosing rank board and opens the guild info board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankSocietyForMyServer : MonoBehaviour {

	[SerializeField]
	public Text countText_;
	[SerializeField]
	protected Text highestText_;
	[SerializeField]
	private RectTransform conter_;
    [SerializeField]
    public Text winTime_; 

	[SerializeField]
	protected Button BtnRecord_;

	[SerializeField]
	protected Button BtnApply_;

	[SerializeField]
	protected Button BtnJoin_;

    /// <summary>
    /// Set by load from the player's pending applications and cleared by a successful apply; once
    /// false, Apply only warns.
    /// </summary>
    private bool flagOfClick = true; 
    private string applyLabel_;

	private PRIVORASocietyRankData rankData_;

	/// <summary>
	/// The listeners are added once and read whatever rankData_ the latest load stored, so load
	/// must run before any click.
	/// </summary>
	private void Start() {
		BtnApply_.onClick.AddListener(OnApplyClick);
		BtnJoin_.onClick.AddListener(OnJoinClick);
		BtnRecord_.onClick.AddListener (OnRecordClick);
	}

	protected void OnApplyClick()
    {
        if(flagOfClick)
        {
            CMM.current.playSoundEffect("Audio/hitButton"); 

            StartCoroutine(SendApplyMsg());
        }
        else
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经申请过了！"), 1.5f);  
        }
	}

	protected void OnJoinClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");            

        StartCoroutine(SendJoinMsg());                
        
    } 

    protected void OnRecordClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARankSocietyRecordBoard>("Prefabs/UI/Rank/");  
    }

	protected IEnumerator SendApplyMsg() {
        var applyWrapper = new PRIVORAApplyForSocietyWrapper ();
		applyWrapper.societyId = rankData_.id;
		// The request finishes before hasServerError is checked. On an error, memory and the
		// button stay untouched, so the player can try again.
		yield return StartCoroutine (applyWrapper.sync ());

        if (applyWrapper.hasServerError)
        {
            yield break;
        }        

        applyWrapper.syncToMemory();

		// Until load runs again, later Apply clicks only play the warning and show the message.
		flagOfClick = false;        
        BtnApply_.GetComponentInChildren<Text>().text = "已申请";
        
        yield return new WaitForEndOfFrame ();
	}

	protected IEnumerator SendJoinMsg() {
		var applyWrapper = new PRIVORAJoinSocietyWrapper ();
		applyWrapper.societyId = rankData_.id;
		yield return StartCoroutine (applyWrapper.sync ());

        if (applyWrapper.hasServerError)
        {
            yield break;
        }

        applyWrapper.syncToMemory();

        PRIVORARankBoard parentBoard = UIDFCExtend.PRIVORAFindInParents<PRIVORARankBoard>(transform);        

        if(parentBoard != null)
        {
            UIDFCExtend.PRIVORAClose(parentBoard.transform, true);
        }

        CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildInfo);                      

		yield return new WaitForEndOfFrame ();
	}

	public void load(PRIVORASocietyRankData rankData, PRIVORASocietyPos pos = PRIVORASocietyPos.Pos_Normal) {
		rankData_ = rankData;

		countText_.text = rankData.curPlayersCount.ToString () + "/" + rankData.maxPlayersCount.ToString ();
		highestText_.text = rankData.societyHighest.ToString ();

        // flagOfClick and the apply label are reset first, so a reused row does not keep the
        // previous guild's state.
        flagOfClick = true;
        Text applyText = BtnApply_.GetComponentInChildren<Text>(true);
        // The prefab's label is captured on the first load only, so later loads can restore it
        // after it was switched to the applied text.
        if (applyLabel_ == null)
            applyLabel_ = applyText.text;
        applyText.text = applyLabel_;
        if (DFCGM.current.PRIVORAPlayerClub.applySocietyInfos != null)
        {
            // A pending application with this row's id marks it as already applied.
            for (int i = 0, length = DFCGM.current.PRIVORAPlayerClub.applySocietyInfos.Length; i < length; i++)
            {
                if (DFCGM.current.PRIVORAPlayerClub.applySocietyInfos[i].societyId == rankData_.id)
                {
                    flagOfClick = false;
                }
            }
        }
        
		// Apply shows for isApproval 1 and Join for isApproval 0, each only when the player has no
		// guild and the guild is not full. For example, a guild at 30/30 hides both.
		BtnApply_.gameObject.SetActive(rankData_.isApproval == 1 && !DFCGM.current.PRIVORAPlayerClub.IsJoinUnion() && rankData.curPlayersCount < rankData.maxPlayersCount);
        BtnJoin_.gameObject.SetActive(rankData_.isApproval == 0 && !DFCGM.current.PRIVORAPlayerClub.IsJoinUnion() && rankData.curPlayersCount < rankData.maxPlayersCount);

        if(flagOfClick == false && BtnApply_.gameObject.activeSelf)
        {
            BtnApply_.GetComponentInChildren<Text>().text = "已申请";
        }   

		// Only the normal position moves the buttons, keeping their z. Other positions leave them
		// where they are.
		if (pos == PRIVORASocietyPos.Pos_Normal) {
			BtnApply_.transform.localPosition = new Vector3 (-70f, 7f, BtnApply_.transform.localPosition.z);
			BtnJoin_.transform.localPosition = new Vector3 (-70f, 7f, BtnJoin_.transform.localPosition.z);
		}

		BtnRecord_.gameObject.SetActive (pos == PRIVORASocietyPos.Pos_First);
		conter_.gameObject.SetActive (pos != PRIVORASocietyPos.Pos_First && pos != PRIVORASocietyPos.Pos_Normal);

		if (conter_.gameObject.activeSelf) {
			// Old reward items are cleared first, so a reused row never shows the previous guild's
			// rewards. With null rewards or groupItems, the container stays empty.
			UIDFCExtend.PRIVORARemoveAllChildren (conter_);
			if (rankData_.rewards != null && rankData_.rewards.groupItems != null) {
				var items = rankData_.rewards.groupItems;
				string panel = "Prefabs/Common/";
				foreach (var item in items) {
					CMM.current.ui.show<PRIVORANoBgRewardItem> (panel, conter_).loadData (item, true);
				}
			}
		}
	}
}
