/*
 * Fills a ranked-match victory chat card from the message's levelName and reports its height to
 * the list.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using UniLinq;

public class PRIVORAChatQualifyingPart : MonoBehaviour {
    [SerializeField]
    protected Text name_;

    [SerializeField]
    protected Image avter_;

    [SerializeField]
    protected Text msg_;

    [SerializeField]
    protected Text levelName_;

    protected float addY = 30;

    public void LoadQualifying(PRIVORAChatQualifyingMsg chatQualifyingMsg)
    {
        // All three texts are built from levelName alone.
        name_.text = string.Format("{0}级排位赛", chatQualifyingMsg.levelName);
        string msg = string.Format("实力象征!\n获得{0}级排位赛胜利!", chatQualifyingMsg.levelName);
        msg_.text = msg;
        levelName_.text = string.Format("{0}", chatQualifyingMsg.levelName);
    }
    
    public float AutoHeight
    {
        get
        {
            // The height is the card's own height plus 30 padding: a 100-high card reports 130.
            return GetComponent<RectTransform>().sizeDelta.y + addY;
        }
    }
}
