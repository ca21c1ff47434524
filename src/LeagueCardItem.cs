/*
 * Fills one player row of a league result with level, name, position label and score.
 */
using UnityEngine;
using UnityEngine.UI;
public class LeagueCardItem : MonoBehaviour
{
    [SerializeField]
    private Text lv_;
    [SerializeField]
    private Text name_;
    [SerializeField]
    private Text position_;
    [SerializeField]
    private Text score_;

    /// <summary>
    /// Maps positions 1 to 4 to forward, midfield, defender and goalkeeper labels; any other value
    /// gives an empty string.
    /// </summary>
    private string setposition(int id)
    {
        string a = "";
        if (id == 1)
        {
            a = "前锋";
        }
        else if (id == 2)
        {
            a = "中场";
        }
        else if (id == 3)
        {
            a = "后卫";
        }
        else if (id == 4)
        {
            a = "门将";
        }
        return a;
    }
    public void load(LeagueResultCard leagueResultCard)
    {
        lv_.text = "LV" + leagueResultCard.level.ToString();
        name_.text = leagueResultCard.name;
        position_.text = setposition((int)leagueResultCard.position);
        // The score shows only when it is above zero; at zero or below, the text keeps whatever
        // active state it already had.
        if (leagueResultCard.scores >0)
        {
            score_.gameObject.SetActive(true);
            score_.text = leagueResultCard.scores.ToString();
        }
    }
}
