/*
 * Drives one group button in the cup bracket. `load` records the round, group and match id, takes
 * a snapshot of the club's current cup round, and wires the click handler. A click opens the group
 * info board only when the cup is past stage 2 and the group's round is open; otherwise it shows a
 * short "round not open" message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PRIVORACupGroupItem : MonoBehaviour {
    [SerializeField]public Button button;
    private int matchId;
    private int currentRound;
    private int round ;
    private int group;

    public void load(int round, int group, int matchId) {
        this.round = round;
        this.group = group;
        this.matchId = matchId;
            // `currentRound` is read only here, so it reflects the club state at the last `load`
            // call.
            currentRound = DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.curRound;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(GroupOnClick);
    }

    public void setRed() {
        button.image.color = Color.red;
    }
    private void GroupOnClick() {
        
           if(DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.cupMatchBigStage<=2){
                 CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该轮比赛尚未开启"),1.5f);
                return;
            }
            // A round opens if it is the current or an earlier round, or the next round once the
            // current one has ended; e.g. with curRound 2, round 3 opens after curRoundEndTime
            // passes serverCurrentTime, while round 4 stays closed.
            if (currentRound >= round || (currentRound == round - 1 && DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.curRoundEndTime < DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.serverCurrentTime))
            {
               CMM.current.ui.show<PRIVORACupMatchGroupInfo>("Prefabs/UI/CupMatch/").init(matchId, round, group,button.GetComponentInChildren<Text>().text);
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该轮比赛尚未开启"), 1.5f);
                
            }
    }
}
