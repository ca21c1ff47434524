/*
 * Fills a union match result row from a SocietyMatchMsg with a name, an icon and a score for each
 * side.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 大世界聊天框（工会战
/// </summary>
public class UnionMatchChatSentence : MonoBehaviour
{

    [SerializeField]
    private Text name_;
    [SerializeField]
    private Image avter_;
    [SerializeField]
    private Text score;
    [SerializeField]
    private GameObject win_;

    [SerializeField]
    private Text nameVs_;
    [SerializeField]
    private Image avterVs_;
    [SerializeField]
    private Text scoreVs_;
    [SerializeField]
    private GameObject winVs_;

    public void load(SocietyMatchMsg msg) {
        name_.text = msg.societyName;
        // Each sprite comes from the societyResId of a SocietyIcons entity that the factory
        // creates for the side's supporting club id.
        SocietyIcons clubicon = CCEntityFactory.create<SocietyIcons>(msg.supportClubId);
        avter_.sprite = CMM.current.ui.createSprite<SocietyIcons>(clubicon.societyResId);
        score.text = msg.societyScore.ToString();

        nameVs_.text = msg.societyNameVs;
        SocietyIcons clubiconVs = CCEntityFactory.create<SocietyIcons>(msg.supportClubIdVs);
        avterVs_.sprite = CMM.current.ui.createSprite<SocietyIcons>(clubiconVs.societyResId);
        scoreVs_.text = msg.societyScoreVs.ToString();
        // Only a strictly higher left score marks the left side; a tie such as 10 to 10 marks the
        // Vs side.
        win_.SetActive(msg.societyScore > msg.societyScoreVs);
        winVs_.SetActive(msg.societyScore <= msg.societyScoreVs);
        return;
    }

}
