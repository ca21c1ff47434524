/*
 * Team B skill banner: disPlayExtend stores a player name, and display later writes that name
 * beside the skill text, so call disPlayExtend first or the previous or null name shows. The
 * banner appears on top of its siblings only while the lineup board is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAActiveFlyingText_TeamB : MonoBehaviour
{

    [SerializeField]
    protected Text teamBBallerNameText_;
    [SerializeField]
    protected Text skillNameText_;
    string ballerName_;
    PRIVORATeam team_;
    public void disPlayExtend(string name)
    {
        ballerName_ = name;
    }
    public void display(string text, PRIVORATeam team)
    {
        team_ = team;
        teamBBallerNameText_.text = ballerName_;
        skillNameText_.text = text;


        if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }
    }
    public void stopDisplay()
    {
        transform.stopAllAction();
        gameObject.SetActive(false);
    }
}
