using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The golden card promotion on the league page: counts down to the end of the promotion and opens
/// the draw board.
/// </summary>
public class FirstDraw : MonoBehaviour
{
    public Button Btn_card;
    [SerializeField]
    protected Text time_;

    private float secondsLeft_;

    void Start()
    {
        Btn_card.onClick.AddListener(click);
    }

    public void loaddata(FirstGold firstGold, DateTime serverCurrentTime)
    {
        Btn_card.gameObject.SetActive(true);
        secondsLeft_ = (float)(firstGold.time - serverCurrentTime).TotalSeconds;
    }

    void Update()
    {
        if (secondsLeft_ > 0)
        {
            secondsLeft_ -= Time.deltaTime;
            time_.text = CCMath.TimeSecondToDDHHMMSS(Mathf.Max(0f, secondsLeft_));
        }
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<DrawBoard>();
    }
}
