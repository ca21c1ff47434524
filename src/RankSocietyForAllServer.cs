/*
 * Fills one alliance ranking row for another server from a SocietyRankData, and offers a record
 * button that opens RankSocietyRecordBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankSocietyForAllServer : MonoBehaviour
{
	[SerializeField]
	protected Text serverText_;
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
	
	void Start()
	{
		BtnRecord_.onClick.AddListener(OnRecordClick);
	}

	protected void OnRecordClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RankSocietyRecordBoard>();
	}

	public void load (SocietyRankData rankData, SocietyPos pos = SocietyPos.Pos_Normal)
	{
		serverText_.text = rankData.servername;
		// Shows para2 over para1, e.g. para2 = 12 and para1 = 20 display as "12/20".
		countText_.text = rankData.para2.ToString() + "/" + rankData.para1.ToString();
		highestText_.text = rankData.societyHighest.ToString();
		winTime_.text = rankData.champion.ToString();
		// Only the first-position row keeps the record button; every other pos hides it.
		BtnRecord_.gameObject.SetActive (pos == SocietyPos.Pos_First);
	}
}
