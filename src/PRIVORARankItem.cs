/*
 * Fills a full ranking-board row from a PRIVORARankData, keeping it in rankData_. loadData sets
 * the club border, level, cups, name and rank, while load sets only rank and name and leaves the
 * other fields as they were. Both show the rank as text and swap it for a crown image for ranks 1
 * to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Image rankNumberImage_;
    [SerializeField]
    protected Text rankNumberText_;
    [SerializeField]
    protected Text clubLevelText_;
    [SerializeField]
    protected Text clubNameText_;
    [SerializeField]
    protected Text cupNumberText_;

    protected PRIVORARankData rankData_;

    [SerializeField]
    protected Image[] crowns_;
    public virtual void loadData(PRIVORARankData rankData)
    {
        rankData_ = rankData;
        // Every crown is hidden first, so a row reused for another rank never keeps a crown from
        // before.
        for (int i = 0, length = crowns_.Length; i < length; i++)
        {
            crowns_[i].gameObject.SetActive(false);
        }

        // Passes the club, border and badge ids to the player club's loadBorder, with
        // clubBorderTrans_ as the target transform.
        DFCGM.current.PRIVORAPlayerClub.loadBorder(rankData.clubId,  rankData.borderId, rankData.badgeId, clubBorderTrans_.transform);

        clubNameText_.text = rankData.clubName;
        clubLevelText_.text = "Lv." + rankData.clubLevel;

        cupNumberText_.text = rankData.cupNumbers.ToString();

        rankNumberText_.text = rankData.rank.ToString();
        rankNumberText_.gameObject.SetActive(true);

        // Crowns are picked by fixed index, so crowns_ must hold at least three images whenever a
        // rank of 1 to 3 arrives; rank 1 uses crowns_[0].
        if (rankData.rank == 1)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[0].gameObject.SetActive(true);
        }
        else if (rankData.rank == 2)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[1].gameObject.SetActive(true);
        }
        else if (rankData.rank == 3)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[2].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Like loadData, this turns the rank text back on, so a row that once held ranks 1 to
    /// 3 shows its number again for later ranks.
    /// </summary>
    public virtual void load(PRIVORARankData rankData, bool isAllServer = false, bool isTop = false)
    {
        rankData_ = rankData;
        for (int i = 0, length = crowns_.Length; i < length; i++) {
            crowns_[i].gameObject.SetActive(false);
        }

        rankNumberText_.text   = rankData.rank.ToString();
        rankNumberText_.gameObject.SetActive(true);
        clubNameText_.text     = rankData.clubName;

        // This uses the same crown mapping as loadData, so rank 3 hides the number and shows
        // crowns_[2].
        if (rankData.rank == 1)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[0].gameObject.SetActive(true);
        }
        else if (rankData.rank == 2)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[1].gameObject.SetActive(true);
        }
        else if (rankData.rank == 3)
        {
            rankNumberText_.gameObject.SetActive(false);
            crowns_[2].gameObject.SetActive(true);
        }
    }
}
