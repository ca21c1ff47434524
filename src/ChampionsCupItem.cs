/*
 * Renders one period slot in the champions grid, either filled with a club or society champion or
 * as an empty placeholder. Filled slots set name and server text, switch between the normal and
 * new cup icon and the selected or unselected background, and hide the unknown marker;
 * placeholders hide name and server and keep only the title. Titles come from getTitleString,
 * which maps a period type and slot number to a month or quarter label.
 */
using IFix.Core;
using UnityEngine;
using UnityEngine.UI;

public class ChampionsCupItem : MonoBehaviour
{
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text sever_;
    [SerializeField]
    protected Text season_;
    [SerializeField]
    protected Image cup_;
    [SerializeField]
    protected Image cupNew_;
    [SerializeField]
    protected Image di_;
    [SerializeField]
    protected Sprite select_;
    [SerializeField]
    protected Sprite unselect_;
    [SerializeField]
    protected Transform unknow_;
    #region MonoBehaviour
    void Start()
    {

    }
    #endregion
    #region method
    /// <summary>
    /// 加载联赛数据
    /// </summary>
    /// <param name="championClub"></param>
    [IDTag(0)]
    public virtual void loadData(ChampionClub championClub,bool currentData)
    {
        name_.text = championClub.clubName;
        sever_.text = championClub.server;
        cup_.gameObject.SetActive(!currentData);
        cupNew_.gameObject.SetActive(currentData);
        if (currentData)
        {
            di_.sprite = select_;
        }
        else
        {
            di_.sprite = unselect_;
        }
        // The title uses the club's own period and slot number rather than the board's current
        // filter.
        season_.text = getTitleString(championClub.getChampionType, championClub.getMonthType);
        unknow_.gameObject.SetActive(false);
    }
    [IDTag(1)]
    public void loadData(int getMonthType)
    {
        name_.gameObject.SetActive(false);
        sever_.gameObject.SetActive(false);
        season_.text = getTitleString(GM.current.playerClub.randomChampion,getMonthType);
    }
    /// <summary>
    /// 加载公会数据
    /// </summary>
    /// <param name="championSociety"></param>
    [IDTag(2)]
    public virtual void loadData(ChampionSociety championSociety, bool currentData)
    {
        name_.text = championSociety.societyName;
        sever_.text = championSociety.server;
        cup_.gameObject.SetActive(!currentData);
        cupNew_.gameObject.SetActive(currentData);
        if (currentData)
        {
            di_.sprite = select_;
        }
        else
        {
            di_.sprite = unselect_;
        }
        season_.text = getTitleString(championSociety.getChampionType, championSociety.getMonthType);
        unknow_.gameObject.SetActive(false);
    }
    /// <summary>
    /// Month gives a label for slots 1 to 12 and Season for 1 to 4; Year, any other type or an
    /// out-of-range slot returns an empty string, so year slots carry no title. Example: (Season,
    /// 3) takes the third case of the Season switch and returns the third quarter label.
    /// </summary>
    public  string getTitleString(CupMatchChampionsType championType, int getMonthType)
    {
        string title = "";
        if (championType == CupMatchChampionsType.Month)
        {
            switch (getMonthType)
            {
                case 1:
                    title = "一月";
                    break;
                case 2:
                    title = "二月";
                    break;
                case 3:
                    title = "三月";
                    break;
                case 4:
                    title = "四月";
                    break;
                case 5:
                    title = "五月";
                    break;
                case 6:
                    title = "六月";
                    break;
                case 7:
                    title = "七月";
                    break;
                case 8:
                    title = "八月";
                    break;
                case 9:
                    title = "九月";
                    break;
                case 10:
                    title = "十月";
                    break;
                case 11:
                    title = "十一月";
                    break;
                case 12:
                    title = "十二月";
                    break;
                default:
                    break;
            }
        }
        else if (championType == CupMatchChampionsType.Season)
        {
            switch (getMonthType)
            {
                case 1:
                    title = "第一季度";
                    break;
                case 2:
                    title = "第二季度";
                    break;
                case 3:
                    title = "第三季度";
                    break;
                case 4:
                    title = "第四季度";
                    break;
                default:
                    break;
            }
        }
        return title;
    }
    #endregion
}
