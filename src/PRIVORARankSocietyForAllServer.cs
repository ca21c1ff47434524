/*
 * Shows a society's member count as current/max and its highest value. The record button appears
 * only on the Pos_First row, and tapping it plays a click sound and opens the society record
 * board.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class PRIVORARankSocietyForAllServer : MonoBehaviour
{
    [SerializeField] protected Text serverText_;
    [SerializeField] public Text countText_;
    [SerializeField] protected Text highestText_;
    [SerializeField] private RectTransform conter_;

    [SerializeField] public Text winTime_;
    [SerializeField] protected Button BtnRecord_;

    void Start()
    {
        BtnRecord_.onClick.AddListener(this.OnRecordClick);
    }
    protected void OnRecordClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARankSocietyRecordBoard>("Prefabs/UI/Rank/");
    }
    public void load( PRIVORASocietyRankData rankData, PRIVORASocietyPos pos = PRIVORASocietyPos.Pos_Normal)
    {
        // For example, 12 current and 30 max players shows "12/30".
        this.countText_.text = rankData.curPlayersCount.ToString()+"/"+ rankData.maxPlayersCount.ToString();
        this.highestText_.text = rankData.societyHighest.ToString();
        BtnRecord_.gameObject.SetActive(pos == PRIVORASocietyPos.Pos_First);
    }
}
