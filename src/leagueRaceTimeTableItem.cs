using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The date heading of a day in the league schedule.
/// </summary>
public class leagueRaceTimeTableItem : MonoBehaviour
{
    [SerializeField]
    protected Text time_;

    public void load(string time)
    {
        time_.text = time;
    }
}
