/*
 * Shows a signing speech: loadData fills the memo text and dresses a 3D goalkeeper or outfield
 * model for the speaking NPC card, and the board's button destroys the whole board.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallerSpeechBoard : MonoBehaviour {
    [SerializeField]
    protected Text memo_;
    [SerializeField]
    protected GameObject baller3DObj_;
    [SerializeField]
    protected GameObject goalKeeper3DObj_;
    [SerializeField]
    protected Button button_;

    private bool isGoalKeeper_ = false;
    private bool isCaptain_ = false;

    private void Start() {
        button_.onClick.AddListener(buttonClick);
    }
    public void loadData(SignSpeech signSpeech) {
        //UI界面
        memo_.text = signSpeech.memo;

        //3D界面
        Card tmpCard = CCEntityFactory.create<Card>(signSpeech.NPCId);
        // A fresh TeamData carries only the player club's jersey id into changeModel.
        TeamData tmpTeamData = new TeamData();
        tmpTeamData.jerseyId = GM.current.playerClub.jerseyId;
        // A GK card uses the goalkeeper model, found by child name if it is unassigned, and hides
        // the outfield one; isCaptain_ stays false on this board.
        if(tmpCard.footballerPosition1 == CardPostion.GK) {
            isGoalKeeper_ = true;
            if(goalKeeper3DObj_ == null) {
                goalKeeper3DObj_ = transform.Find("GoalKeeperInfo3D").gameObject;
            }
            goalKeeper3DObj_.gameObject.SetActive(true);
            if(baller3DObj_ != null) {
                baller3DObj_.gameObject.SetActive(false);
            }
            GM.current.changeModel(goalKeeper3DObj_,tmpCard.resId,tmpTeamData,signSpeech.number,isGoalKeeper_,isCaptain_);
        }
        else {
            if(goalKeeper3DObj_ != null) {
                goalKeeper3DObj_.gameObject.SetActive(false);
            }
            if(baller3DObj_ == null) {
                baller3DObj_ = transform.Find("BallerInfo3D").gameObject;
            }
            baller3DObj_.gameObject.SetActive(true);
            GM.current.changeModel(baller3DObj_,tmpCard.resId,tmpTeamData,signSpeech.number,isGoalKeeper_,isCaptain_);
        }

    }


    private void buttonClick() {
        // DestroyImmediate removes the board at once, inside the click handler.
        DestroyImmediate(gameObject);
    }
}
