/*
 * Shows the current champion card, switching between a filled view and an empty view and picking
 * the title sprite from the current period filter. Each overload handles one champion kind, club
 * or society, with its own sprite set.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;
public class ChampionsItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject all_;
    [SerializeField]
    protected GameObject nothing_;
    [SerializeField]
    protected Sprite[] personTitle_;
    [SerializeField]
    protected Sprite[] guildTitle_;
    [SerializeField]
    protected Image title_;
    [SerializeField]
    protected Text server_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Image supportClubImage_;
    #region method
    /// <summary>
    /// 加载联赛数据
    /// </summary>
    /// <param name="championClub"></param>
    [IDTag(0)]
    public void loadData(ChampionClub championClub)
    {
        all_.SetActive(championClub != null);
        nothing_.SetActive(championClub == null);
        if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Season)
        {
            title_.sprite = personTitle_[1];
        }
        else if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Year)
        {
            title_.sprite = personTitle_[2];
        }
        else
        {
            title_.sprite = personTitle_[0];
        }
        // The title is set before this return so the empty state still shows which period it
        // refers to.
        if (championClub == null)
        {
            return;
        }
        server_.text = championClub.server;
        name_.text = championClub.clubName;
    }
    [IDTag(1)]
    public void loadData(ChampionSociety championSociety)
    {
        all_.SetActive(championSociety != null);
        nothing_.SetActive(championSociety == null);
        if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Season)
        {
            title_.sprite = guildTitle_[1];
        }
        else if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Year)
        {
            title_.sprite = guildTitle_[2];
        }
        else
        {
            title_.sprite = guildTitle_[0];
        }
        if (championSociety == null)
        {
            return;
        }
        server_.text = championSociety.server;
        name_.text = championSociety.societyName;
    }
    #endregion
}
