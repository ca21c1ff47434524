/*
 * Answer board that hides item_'s parent, loads all lantern riddle rows and takes an index order
 * from GetIndexRandomNum, then shows the first question through getAnswerNew.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORALanternRiddlesBoard : PRIVORAAnswerBoard
{
    public override void load(PRIVORAAnswerType answerType)
    {
        item_.transform.parent.gameObject.SetActive(false);
        answerType_ = answerType;
        answers_ = PRIVORAEntityFactory.createBySource<PRIVORALanternRiddles>();
        arrIndex = GetIndexRandomNum(answers_.Length);
        getAnswerNew();        
    }
}
