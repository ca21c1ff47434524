using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match clock on the match screen. It keeps the position it was laid out at, so a drill that
/// moves it can put it back, and once started it shows the game time of the match.
/// </summary>
public class PRIVORATimePanel : MonoBehaviour
{
    [SerializeField]
    private Text timeText_;

    public Vector3 originPosition;

    private bool isRunning_;

    private void Awake()
    {
        originPosition = transform.position;
    }

    public void startTimer()
    {
        isRunning_ = true;
    }

    private void Update()
    {
        if (isRunning_ && timeText_ != null && PRIVORACoreGameManager.current != null)
        {
            timeText_.text = PRIVORAMath.TimeSecondToMMSS(PRIVORACoreGameManager.current.matchElapsedTimeByGame);
        }
    }
}
