/*
 * Lists coaches that can be swapped into a guild lease: Load keeps the lease and the coach array,
 * clears old rows and has the recycling list fill one replace row per coach, each row getting its
 * coach plus the shared lease. Load must run before rows are initialised, since they index
 * rentCoachs_.
 */
using UnityEngine;
using UnityEngine.UI;
public class PRIVORAGuildRentReplaceBoard : MonoBehaviour
{
	[SerializeField]
	private RectTransform contentTrans_;
	[SerializeField]
	private Scrollbar scrollBar_;
	[SerializeField]
	private Button closeButton_;

	private PRIVORASocietyLeaseInfo societyLeaseInfo_;
	private DFCUIWarpContent warpContent = null;
	private PRIVORACoach[] rentCoachs_;
	private void Awake()
	{
		closeButton_.onClick.AddListener(OnCloseClick);
	}
	public void Load(PRIVORASocietyLeaseInfo societyLeaseInfo, PRIVORACoach[] rentCoachs)
	{
		this.societyLeaseInfo_ = societyLeaseInfo;
		this.rentCoachs_ = rentCoachs;
		UIExtend.CCRemoveAllChildren(contentTrans_);
		scrollBar_.value = 1;
		warpContent = transform.GetComponentInChildren<DFCUIWarpContent>();
		warpContent.onInitializeItem = onInitializeItem;
		// The row count is the coach count, so every dataIndex given to onInitializeItem stays
		// inside rentCoachs_.
		warpContent.Init(rentCoachs.Length);
    }

	private void onInitializeItem(GameObject go, int dataIndex)
    {
		go.transform.GetComponent<PRIVORAGuildRentReplaceItem>().Load(rentCoachs_[dataIndex], societyLeaseInfo_);
    }

	private void OnCloseClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		this.transform.PRIVORAClose(true);
	}
}
