/*
 * Shows a speech during a career match. loadData fills the memo, looks up the speaking NPC in the
 * career table chosen by the stage's careerBigId, and dresses a captain model, goalkeeper or
 * outfield, with the player club's team B data. The board closes itself on a button press or after
 * three seconds of real time, and it resets the game's time scale before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;
using static GM;

public class CareerSpeechBoard : MonoBehaviour {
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
    /// <summary>
    /// Real seconds counted by Update; the board closes once this passes 3.
    /// </summary>
    float detalTime ;
    private void Start() {
        button_.onClick.AddListener(buttonClick);
    }
    public void loadData(CareerMatchInputWrapper wrapper,CareerSpeech tmpCareerSpeech) {
        //UI界面

        memo_.text = tmpCareerSpeech.memo;
        //3D界面

        CareerSmall tmpCareerSmall = CCEntityFactory.create<CareerSmall>(wrapper.careerSmallId);
        // careerBigId values 1 to 13 each select their own NPCCareer table for the same NPCId; any
        // other id leaves position ST and resId 0 for the model.
        CardPostion pos = CardPostion.ST;
        int resId = 0;
        if(tmpCareerSmall.careerBigId == 1) {
            NPCCareer1 tmpCard = CCEntityFactory.create<NPCCareer1>(tmpCareerSpeech.NPCId);
            pos =  tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 2) {
            NPCCareer2 tmpCard = CCEntityFactory.create<NPCCareer2>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 3) {
            NPCCareer3 tmpCard = CCEntityFactory.create<NPCCareer3>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 4) {
            NPCCareer4 tmpCard = CCEntityFactory.create<NPCCareer4>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 5) {
            NPCCareer5 tmpCard = CCEntityFactory.create<NPCCareer5>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 6) {
            NPCCareer6 tmpCard = CCEntityFactory.create<NPCCareer6>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 7) {
            NPCCareer7 tmpCard = CCEntityFactory.create<NPCCareer7>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }else if(tmpCareerSmall.careerBigId == 8) {
            NPCCareer8 tmpCard = CCEntityFactory.create<NPCCareer8>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        else if(tmpCareerSmall.careerBigId == 9) {
            NPCCareer9 tmpCard = CCEntityFactory.create<NPCCareer9>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        else if(tmpCareerSmall.careerBigId == 10) {
            NPCCareer10 tmpCard = CCEntityFactory.create<NPCCareer10>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        else if(tmpCareerSmall.careerBigId == 11) {
            NPCCareer11 tmpCard = CCEntityFactory.create<NPCCareer11>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        else if(tmpCareerSmall.careerBigId == 12) {
            NPCCareer12 tmpCard = CCEntityFactory.create<NPCCareer12>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        else if(tmpCareerSmall.careerBigId == 13) {
            NPCCareer13 tmpCard = CCEntityFactory.create<NPCCareer13>(tmpCareerSpeech.NPCId);
            pos = tmpCard.footballerPosition1;
            resId = tmpCard.resId;
        }
        // The NPC on this board is always dressed as captain.
        isCaptain_ = true;
        // Both 3D objects must be assigned in the Inspector, because neither is looked up by name
        // here.
        if(pos == CardPostion.GK) {
            isGoalKeeper_ = true;
            goalKeeper3DObj_.gameObject.SetActive(true);
            baller3DObj_.gameObject.SetActive(false);
            GM.current.changeModel(goalKeeper3DObj_,resId,GM.current.playerClub.teamDataB,tmpCareerSpeech.number,isGoalKeeper_,isCaptain_);
        }
        else {
            goalKeeper3DObj_.gameObject.SetActive(false);
            baller3DObj_.gameObject.SetActive(true);
            GM.current.changeModel(baller3DObj_,resId,GM.current.playerClub.teamDataB,tmpCareerSpeech.number,isGoalKeeper_,isCaptain_);
        }
    }


    private void buttonClick() {
        // resetTimeScale runs before DestroyImmediate, so the time scale is restored whichever way
        // the board closes.
        CoreGameManager.current.resetTimeScale();
        DestroyImmediate(gameObject);
    }


    private void Update() {
        // unscaledDeltaTime keeps counting when Time.timeScale is zero, so the board still closes
        // after 3 real seconds while the game is paused.
        detalTime += Time.unscaledDeltaTime;
        if(detalTime > 3) {
            // buttonClick destroys the object, so this path runs only once.
            buttonClick();
        }
    }
}
