/*
 * Shows how many diamonds the player's club got from an opened pack. Its button opens the detail
 * board with the same data and closes this board, so LoadData must run before the button is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketReciveBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Button reciveButton_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text diamond_;

    PRIVORARedPack redPack_;
    PRIVORARedPackOpenRecord[] redPackOpenRecords_;

    void Awake() {
        reciveButton_.onClick.AddListener(OnReciveClick);
    }

    public void LoadData(PRIVORARedPack redPack, PRIVORARedPackOpenRecord[] redPackOpenRecords) {
        name_.text = DFCGM.current.PRIVORAPlayerClub.name;
        diamond_.text = MyDiamond(redPackOpenRecords);
        redPack_ = redPack;
        redPackOpenRecords_ = redPackOpenRecords;
    }

    void OnReciveClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showPRIVORAScale<PRIVORARedPacketRecordDetailBoard>("Prefabs/UI/RedPacket/").LoadData(redPack_, redPackOpenRecords_);
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    /// <summary>
    /// Returns the diamond text of the first record whose clubName matches the player club's name,
    /// or an empty string if none matches. For example, records A:5 and B:12 with the player as B
    /// give "12".
    /// </summary>
    string MyDiamond(PRIVORARedPackOpenRecord[] redPackOpenRecords) {
        for (int i = 0, len = redPackOpenRecords.Length; i < len; i++) {
            if (DFCGM.current.PRIVORAPlayerClub.name.Equals(redPackOpenRecords[i].clubName)) {
                return redPackOpenRecords[i].diamond.ToString();
            }
        }
        return "";
    }

    bool canClose = false;
}
