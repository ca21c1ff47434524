using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bond between the chief coach and the assistant (or the rented) coach: coaches of the same
/// club, and of the same country, each add both coaches' Addition (PRIVORATeamData).
/// </summary>
public class PRIVORACoachFetterItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject clubActive_;
    [SerializeField]
    protected Text clubAddition_;
    [SerializeField]
    protected GameObject countryActive_;
    [SerializeField]
    protected Text countryAddition_;

    public void LoadDataAssitantChief(PRIVORATeamData teamData, bool isLineUp)
    {
        show(teamData.assistantFetterOpen(1), teamData.assistantFetterOpen(2));
    }

    /// <summary>
    /// isLineUp reads the rented coach of the lineup, otherwise the one of the club.
    /// </summary>
    public void LoadDataRentChief(PRIVORATeamData teamData, bool isLineUp)
    {
        if (isLineUp)
        {
            show(teamData.lineupRentFetterOpen(1), teamData.lineupRentFetterOpen(2));
        }
        else
        {
            show(teamData.communityRentFetterOpen(1), teamData.communityRentFetterOpen(2));
        }
    }

    private void show(int clubAddition, int countryAddition)
    {
        clubActive_.SetActive(clubAddition > 0);
        clubAddition_.text = string.Format("+{0}%", clubAddition);
        countryActive_.SetActive(countryAddition > 0);
        countryAddition_.text = string.Format("+{0}%", countryAddition);
    }
}
