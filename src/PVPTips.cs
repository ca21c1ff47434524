/*
 * Counts time since Start from the game manager's deltaTime and rewrites the elapsed-time label
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPTips : MonoBehaviour
{
    [SerializeField]
    protected Text timeCounter_;

    [SerializeField]
    protected Button cancelButton_;

    private float timeSpend;

    private string memo_;

    void Start()
    {
        timeSpend = 0f;
    }

    void Update()
    {
        timeSpend += GM.current.deltaTime;
        // For example, 3725 s gives 1 h, 2 min and 5 s. Hours are computed but never shown.
        int hours = (int)timeSpend / 3600;
        int minutes = ((int)timeSpend - hours * 3600) / 60;
        int seconds = (int)timeSpend - hours * 3600 - minutes * 60;
        if (minutes > 0)
        {
            memo_ = string.Format("已用时：<color=#FFFF00>{0}</color>分<color=#FFFF00>{1}</color>秒", minutes, seconds);
        }
        else
        {
            memo_ = string.Format("已用时：<color=#FFFF00>{0}</color>秒", seconds);
        }
        timeCounter_.text = memo_;
    }

}
