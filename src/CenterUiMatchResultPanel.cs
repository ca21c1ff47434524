using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 比赛结果面板: the end-of-match panel of a match mode. Showing it fills in both teams' names and
/// the score of the match that has just ended; hiding it takes it off the screen.
/// </summary>
public class CenterUiMatchResultPanel : MonoBehaviour
{
    [SerializeField]
    protected Text teamNameOur_;
    [SerializeField]
    protected Text teamNameVS_;
    [SerializeField]
    protected Text scoreOur_;
    [SerializeField]
    protected Text scoreVS_;

    public void showPanel()
    {
        CoreGameManager manager = CoreGameManager.current;
        teamNameOur_.text = manager.teamA.data.name;
        teamNameVS_.text = manager.teamB.data.name;
        scoreOur_.text = manager.teamA.score.ToString();
        scoreVS_.text = manager.teamB.score.ToString();
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void hidePanel()
    {
        gameObject.SetActive(false);
    }
}
