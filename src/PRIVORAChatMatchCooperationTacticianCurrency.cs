/*
 * Posts a text request for tactic currency to the double-row team chat. The amount comes from a
 * slider that Start sets to its maximum of 20000.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchCooperationTacticianCurrency : MonoBehaviour
{
    [SerializeField]
    protected Slider slider;
    [SerializeField]
    protected Text sliderTex;
    [SerializeField]
    protected Button okButtons;
    [SerializeField]
    protected Button noBttons;
    [SerializeField]
    protected PRIVORAChatMatchCooperation chatMatchCooperation;

    void Start()
    {
        okButtons.onClick.AddListener(confirClick);
        noBttons.onClick.AddListener(closeClick);
        slider.maxValue = 20000;
        slider.value = 20000;
        sliderTex.text = "20000";
    }

    public void OnChangeData()
    {
        // Copies the slider's current value into the label.
        sliderTex.text = slider.value.ToString();
    }

    void confirClick()
    {
        // The slider value is formatted straight into the text, so a slider left untouched sends
        // 20000 as the amount.
        string value = string.Format("我需要 {0} 战术币", slider.value);
        DFCGM.current.chatManager.SendChatInfo(value, PRIVORAChatChannel.DoubleRowTeam, PRIVORAChatType.Text, 0, null, null, null, null, null, null);

        chatMatchCooperation.close();
    }

    void closeClick()
    {
        chatMatchCooperation.setActive(false);
    }



}
