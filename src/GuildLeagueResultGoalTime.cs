/*
 * Draws the match goal timeline: both club names, plus one ball marker per scoring time taken from
 * CoreGameManager. Own-team goals sit above the line at y 12.5 and opponent goals below it at
 * -12.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildLeagueResultGoalTime : MonoBehaviour {
    [SerializeField]
    protected Text clubNameA_;
    [SerializeField]
    protected Text clubNameB_;
    [SerializeField]
    protected Text closerTime_;
#pragma warning disable 0649
    [SerializeField]
    protected Transform line;
#pragma warning restore 0649
    
    public void loadData(OpponentSocietyClub opponentClub_) {
        clubNameA_.text = GM.current.playerClub.name;
        closerTime_.text = "90'";
        clubNameB_.text = opponentClub_.matchSocietyClub.name;

        foreach (float time in CoreGameManager.current.matchScoreTimeTeamA)
        {
            // Each ball is created under line and then parented to it again, so its local position
            // is measured from line.
            var gameBall = CMM.current.ui.show<GameBall>(line);
            gameBall.transform.SetParent(line);
            // Time is scaled across 500 units over showGameTime and offset by 110 - 305 = -195.
            // For example, time 45 of 90 gives 0.5 × 500 - 195 = 55, so the range runs from -195
            // to 305.
            float position_x = time / CoreGameManager.current.showGameTime * 500.0f + 110 - 305;
            var newPosition = new Vector3(position_x, 12.5f, 0.0f);
            gameBall.transform.localPosition = newPosition;
        }

        foreach (float time in CoreGameManager.current.matchScoreTimeTeamB)
        {
            var gameBall = CMM.current.ui.show<GameBall>(line);
            gameBall.transform.SetParent(line);
            float position_x = time / CoreGameManager.current.showGameTime * 500.0f + 110 - 305;
            var newPosition = new Vector3(position_x, -12.50f, 0.0f);
            gameBall.transform.localPosition = newPosition;
        }
    }
}
