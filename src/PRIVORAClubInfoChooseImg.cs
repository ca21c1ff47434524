/*
 * Badge-picker dialog. loadData creates one item view for each eligible badge id. Each item
 * reports its clicks back to loadItemInfo, which records the choice and updates every item's
 * highlight. Confirm sends the selected badge through the badge wrapper, syncs memory and closes
 * the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// 编辑器挂载               
/// 父级：               PRIVORAClubCenter
/// 预制件：             PRIVORAClubInfoChooseImg           
/// </summary>
public class PRIVORAClubInfoChooseImg : PRIVORAMaskBehaviour {
	[SerializeField]	
	protected RectTransform contentCountry_;
    [SerializeField]
    protected RectTransform contentCard_;
    [SerializeField]
    protected RectTransform contentClub_;
    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button close_;

	/// <summary>
	/// Starts as the club's current badge, so confirming without picking resends the current badge.
	/// </summary>
	public int selected = 0;

	public void loadData(int[] badges)
	{
        // The button listeners are added here rather than in Awake, so the buttons respond only
        // after loadData has run.
        close_.onClick.AddListener(click);
        confirmButton_.onClick.AddListener(confirmClick);

        selected = DFCGM.current.PRIVORAPlayerClub.badgeId;
        var clubTeamLogos = PRIVORAEntityFactory.createBySource<PRIVORAClubTeamLogo>();
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);       
        for (int i = 0, iMax = badges.Length; i < iMax; i++)
        {
			var tmpClubTeamLogo = clubTeamLogos.FirstOrDefault((a) => a.id == badges[i]);
            // Only logos with an id below 158 and resource type 203 get an item.
            if(tmpClubTeamLogo.id < 158 && tmpClubTeamLogo.resType == 203){
                var privoraCIIL = CMM.current.ui.show<PRIVORAClubInfoImgItem>("Prefabs/UI/ClubInfo/", contentTrans_);
                // The callback ignores its argument and uses the logo id captured from this loop
                // pass.
                privoraCIIL.loadData(tmpClubTeamLogo,(callback) =>{
                    loadItemInfo(tmpClubTeamLogo.id);
                } );
                privoraCIIL.boardParent = this.transform;
            }
        }
	}

    public void loadItemInfo(int index)
	{
        selected = index;
        // Every item is passed the chosen id, so only the item whose logo matches shows its
        // highlight.
        foreach (var item in contentTrans_.GetComponentsInChildren<PRIVORAClubInfoImgItem>())
        {
            item.SetBgImg(index);
        }
	}
	
    private void click()
    {
        UIDFCExtend.PRIVORAClose(this.transform,true);
	}

    private void confirmClick()
    {
        StartCoroutine(OnImgItemClick()); 
    }

    protected IEnumerator OnImgItemClick()
    {
        UIDFCExtend.PRIVORAFindInParents<PRIVORAClubInfoChooseImg>(transform);
        var sync = new PRIVORAGetClubInfoImgWrapper();
        sync.badgeId = selected;
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError)
        {
            yield break;
        }
        sync.syncToMemory();

        click();
        yield return new WaitForEndOfFrame();
    }


}
