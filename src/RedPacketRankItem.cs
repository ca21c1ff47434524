/*
 * Fills one row of the red packet ranking with a record's club name, amount and rank, and shows
 * the star only when both the record's club name and its id match the player's club.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包榜棒
/// </summary>
public class RedPacketRankItem : MonoBehaviour
{
    [SerializeField] protected Text nameTxt;
    [SerializeField] protected Text scoreTxt;
    [SerializeField] protected Text rankTxt;
    [SerializeField] protected GameObject star;

    private void Start()
    {
        
    }

    //详细信息填充
    public void loadData(RedPackActivityRecord record)
    {
        nameTxt.text = record.clubName;
        scoreTxt.text = record.amount.ToString();
        rankTxt.text = record.rank.ToString();
        if(record.clubName== GM.current.playerClub.name && record.clubId== GM.current.playerClub.id)
        {
            star.SetActive(true);
        }
        else
        {
            star.SetActive(false); 
        }
    }
}
