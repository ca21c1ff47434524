/*
 * Shows the diamonds the player received from a red packet claim, then opens the detail board for
 * that packet. LoadData fills the texts and starts Wait. The button does nothing until Wait
 * finishes, about 1.8 seconds later, with the sound playing at 0.8 seconds. After that it hands
 * the same RedPack and open records to RedPacketRecordDetailBoard and closes itself.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 红包接受面板---一键领取和单个领取进入的界面
/// </summary>
public class RedPacketReciveBoard : CCMaskBehaviour {

    [SerializeField]
    protected Button ReciveButton_;
    [SerializeField]
    protected Text Name_;  //领取人名称
    [SerializeField]
    protected Text Diamond_;  //领取数值

    private RedPack redPack_;
    private RedPackOpenRecord[] redPackOpenRecords_;
    private bool canClose = false;

    private void Awake()
    {
        ReciveButton_.onClick.AddListener(OnReciveClick);
    }

    //接收一键领取的数据信息
    public void LoadData(RedPack redPack, RedPackOpenRecord[] redPackOpenRecords) {
        Name_.text = GM.current.playerClub.name;
        Diamond_.text = MyDiamond(redPackOpenRecords);
        redPack_ = redPack;
        redPackOpenRecords_ = redPackOpenRecords;
        StartCoroutine(Wait());
    }

    /// <summary>
    /// 播放音效，等待结束后才允许点击跳转明细板块
    /// </summary>
    /// <returns></returns>
    IEnumerator Wait() {
        yield return new WaitForSeconds(0.8f);
        CMM.current.playSoundEffect("Audio/redEnvelop");
        yield return new WaitForSeconds(1f);
        canClose = true;
    }

    private void OnReciveClick()
    {
        if (canClose)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            CMM.current.ui.show<RedPacketRecordDetailBoard>().LoadData(redPack_, redPackOpenRecords_);
            UIExtend.CCClose(transform);
        }
    }

    /// <summary>
    /// Matches the player by club name rather than by id and returns the first match's diamond
    /// count. It returns an empty string when no record has that name, so Diamond_ shows nothing.
    /// </summary>
    private string MyDiamond(RedPackOpenRecord[] redPackOpenRecords) {
        for (int i = 0,length = redPackOpenRecords.Length; i < length; i++) {
            if(GM.current.playerClub.name.Equals(redPackOpenRecords[i].clubName))
                return redPackOpenRecords[i].diamond.ToString();
        }

        return "";
    }
}
