/*
 * Fills one alliance ranking row on the player's own server and lets the club apply to or join
 * that alliance. load must run before either button is clicked, since both requests read
 * rankData_. A successful apply clears flagOfClick and relabels the button, so later clicks only
 * warn; a successful join closes the enclosing RankBoard and opens the guild info board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankSocietyForMyServer : MonoBehaviour
{
	[SerializeField]
	public Text countText_;	
	[SerializeField]
	protected Text highestText_;
	[SerializeField]
	RectTransform conter_;
	[SerializeField]
	public Text winTime_;
	[SerializeField]
	protected Button BtnRecord_;
	[SerializeField]
	protected Button BtnApply_;
	[SerializeField]
	protected Button BtnJoin_;
		
	SocietyRankData rankData_;
	/// <summary>
	/// Set by load from the club's pending applications and cleared once the club applies here.
	/// </summary>
	bool flagOfClick = true;
	/// <summary>
	/// Holds the apply button's label from the first load, so later loads can restore it after it
	/// was replaced by the applied text.
	/// </summary>
	string applyLabel_;
	void Start()
	{
		BtnApply_.onClick.AddListener(OnApplyClick);
		BtnJoin_.onClick.AddListener(OnJoinClick);
		BtnRecord_.onClick.AddListener(OnRecordClick);
	}

	protected void OnApplyClick()
	{
		if(flagOfClick)
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			StartCoroutine (SendApplyMsg ());
		}
		else
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("已经申请过了！"), 1.5f);
		}
	}
	protected void OnJoinClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine (SendJoinMsg ());
	}

	protected void OnRecordClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RankSocietyRecordBoard>();
	}

	protected IEnumerator SendApplyMsg()
	{
		var _req = new ApplyForSocietyWrapper ();
		_req.societyId = rankData_.id;
		yield return StartCoroutine (_req.sync ());
		// On a server error the flag and label stay unchanged, so applying can be tried again.
		if (_req.hasServerError) {
			yield break;
		}
		_req.syncToMemory ();
		flagOfClick = false;
		BtnApply_.GetComponentInChildren<Text> ().text = "已申请";
		yield return new WaitForEndOfFrame ();
	}

	protected IEnumerator SendJoinMsg()
	{
		var _req = new JoinSocietyWrapper ();
		_req.societyId = rankData_.id;
		yield return StartCoroutine (_req.sync ());
		if (_req.hasServerError) {
			yield break;
		}
		_req.syncToMemory ();
		// When no RankBoard is found above this row, only the guild board opens.
		var _board = transform.CCFindInParents<RankBoard> ();
		if (_board != null) {
			_board.transform.CCClose (true);
		}
		GM.current.im.loginUnion ();
		CMM.current.ui.show<GuildInfoBoard> ().Show (GuildGoto.GuildInfo);
		yield return new WaitForEndOfFrame ();
	}

	public void load (SocietyRankData rankData, SocietyPos pos = SocietyPos.Pos_Normal)
	{
		rankData_ = rankData;
		countText_.text = rankData.para2.ToString() + "/" + rankData.para1.ToString();
		highestText_.text = rankData.societyHighest.ToString();
		winTime_.text = rankData.champion.ToString();
		// Marks this row as already applied if the club's pending applications include this
		// alliance; null means none. The flag and the apply label are reset first, so a reused row
		// does not keep the previous alliance's state.
		flagOfClick = true;
		// Passing true finds the label even while the button is inactive.
		Text applyText = BtnApply_.GetComponentInChildren<Text> (true);
		if (applyLabel_ == null)
			applyLabel_ = applyText.text;
		applyText.text = applyLabel_;
		if(GM.current.playerClub.applySocietyInfos != null)
		{ 
			for(int i = 0,   count = GM.current.playerClub.applySocietyInfos.Length; i < count; i++)
			{
				if(GM.current.playerClub.applySocietyInfos[i].societyId == rankData_.id)
				{
					flagOfClick = false;
				}
			}
		}
		// Apply shows when isApproval is 1 and join when it is 2, each only if the club is in no
		// alliance and para2 is below para1; e.g. para2 = 20, para1 = 20 hides both.
		BtnApply_.gameObject.SetActive(rankData_.isApproval == 1 && !GM.current.playerClub.IsJointUnion() && rankData.para2 < rankData.para1);
		BtnJoin_.gameObject.SetActive (rankData_.isApproval == 2 && !GM.current.playerClub.IsJointUnion() && rankData.para2 < rankData.para1);
		if (!flagOfClick && BtnApply_.gameObject.activeSelf) {
			BtnApply_.GetComponentInChildren<Text> ().text = "已申请";
		}
		// Only Pos_Second shifts both buttons; other positions keep their placement.
		if (pos == SocietyPos.Pos_Second) {
			BtnApply_.transform.localPosition = new Vector3 (-70, 7, BtnApply_.transform.localPosition.z);
			BtnJoin_.transform.localPosition = new Vector3 (-70, 7, BtnJoin_.transform.localPosition.z);
		}
		BtnRecord_.gameObject.SetActive (pos == SocietyPos.Pos_First);
		// Rewards are listed only for positions other than first and second, rebuilt from
		// rewards.groupItems on each load; null rewards or groupItems leave the list empty.
		conter_.gameObject.SetActive (pos != SocietyPos.Pos_First && pos != SocietyPos.Pos_Second);
		if (conter_.gameObject.activeSelf) {
			conter_.CCRemoveAllChildren ();
			if (rankData_.rewards != null && rankData_.rewards.groupItems != null) {
				int _count = rankData_.rewards.groupItems.Length;
				for (int i = 0; i < _count; i++) {
					CMM.current.ui.show<NoBgRewardItem> (conter_).loadData (rankData_.rewards.groupItems [i], true);
				}
			}

		}
	}

}
