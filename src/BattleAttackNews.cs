/*
 * Fills one attack-result row with our club's name, the opponent's name and both goal counts, and
 * shows one of the win, draw or loss markers according to the goal difference.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleAttackNews : MonoBehaviour
{   
    [SerializeField] private Text text;
    [SerializeField] private Text nameA_;
    [SerializeField] private Text nameB_;
    [SerializeField] private Text scoreA_;
    [SerializeField] private Text scoreB_;

    [SerializeField] private GameObject win_;
    [SerializeField] private GameObject lost_;
    [SerializeField] private GameObject ping_;

	public void load(LeagueAttackNews leagueAttackNews){
        // All three markers are hidden first, so loading a new result never leaves the previous
        // one's marker showing. For example, ourGoal 2 and ncpGoal 2 give a difference of 0, so
        // only ping_ is shown.
        win_.SetActive(false);
        lost_.SetActive(false);
        ping_.SetActive(false);
        if (leagueAttackNews.ourGoal - leagueAttackNews.ncpGoal > 0) {
            win_.SetActive(true);
        }else if (leagueAttackNews.ourGoal - leagueAttackNews.ncpGoal == 0) {
            ping_.SetActive(true);
        }else if (leagueAttackNews.ourGoal - leagueAttackNews.ncpGoal < 0) {
            lost_.SetActive(true);
        }
        nameA_.text = GM.current.playerClub.name;
        nameB_.text = leagueAttackNews.ncpName;
        scoreA_.text = leagueAttackNews.ourGoal.ToString();
        scoreB_.text = leagueAttackNews.ncpGoal.ToString();
	}
}
