/*
 * Fills one row of the super-draw-card ranking with the rank, club name, score, a club border
 * prefab with its badge, a highlight for the player's own club, and reward items.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperCardRankCell : MonoBehaviour
{
    [SerializeField]
    protected Text rankNumTxt;
    
    [SerializeField]
    protected GameObject star;
    
    [SerializeField]
    RectTransform reward;
    
    [SerializeField]
    protected Transform clubBorderTrans;
    
    [SerializeField]
	protected GameObject clubBorder;
    
    [SerializeField]
	protected Text clubName;
    
    [SerializeField]
	protected Text scoreTxt;
    
    [SerializeField]
    protected Image bg;
    
    [SerializeField]
    protected Sprite[] bgGroup;

    public void loadData(SuperDrawCarInfo info)
    {
        clubName.text = info.clubName;
        rankNumTxt.text = info.rank.ToString();
        scoreTxt.text = info.score+"";

        // Removing the old children first means a cell that is loaded again keeps a single border.
        UIExtend.CCRemoveAllChildren(clubBorderTrans.transform);
        // The prefab path comes from GetBorderId, called with the club's border, club and area
        // ids.
        GameObject bundle = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(info.borderId, info.clubId, info.areaId));
        this.clubBorder = Instantiate(bundle);
        this.clubBorder.transform.SetParent(clubBorderTrans.transform, false);

		BorderAvter borderAvter = this.clubBorder.GetComponent<BorderAvter>();
		borderAvter.load(info.badgeId, MatchType.None, false, true, true);
        borderAvter.loadWorldRank(info.clubId,info.areaId);
        borderAvter.changImg(0.6f, 1.2f);
		
        // The row counts as the player's own only when both club id and area id match. In that
        // case bgGroup[1] and the star are used, otherwise bgGroup[0].
        bg.sprite = info.clubId == GM.current.playerClub.id && info.areaId == CMM.current.user.areaId ? bgGroup[1] : bgGroup[0];
        star.SetActive(info.clubId == GM.current.playerClub.id && info.areaId == CMM.current.user.areaId);
        // Clearing first keeps rewards from an earlier load out of this row.
        UIExtend.CCRemoveAllChildren(reward);
        // Each reward group item gets its own CupMatchBoardItem under reward, created by type
        // name.
        if (info.reward != null && info.reward.groupItems.Length > 0)
        {
            for (int i = 0, len = info.reward.groupItems.Length; i < len; i++)
            {
                ItemGroupItem item = info.reward.groupItems[i];
                DisplayItem matchReward_ = CMM.current.ui.show(System.Type.GetType("CupMatchBoardItem"),reward) as DisplayItem;
                matchReward_.loadData(item);
            }
        }
    }
}
