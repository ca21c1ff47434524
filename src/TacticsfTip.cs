/*
 * Shows a tactics tip with text for attack, defense and pass style, picked from inspector string
 * arrays by enum value. loadData folds the detailed attack type into a broad direction for the
 * attack text and into a delivery style for the pass text. The defense type indexes its array
 * directly. Each array's order and length must therefore follow the enum values it is indexed
 * with.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TacticsfTip : MonoBehaviour
{
    [SerializeField]
    protected Text attackTxt_;
    [SerializeField]
    protected Text defensekTxt_;
    [SerializeField]
    protected Text passBallTxt_;

    [SerializeField]
    protected string[] attackDescTxt_;

    [SerializeField]
    protected string[] passBallDescTxt_;
    [SerializeField]
    protected string[] defensekDescTxt_;

    [SerializeField]
    protected Button closeButton_;
    private void Start()
    {
        closeButton_.onClick.AddListener(closeButton_click);
    }
    public void loadData(TacticsAttackType attackType, TacticsDefenseType defensekType)
    {
        TacticsAttackMaxType tacticsAttackMaxType_ = showAttackMaxType(attackType);
        // For example, LeftHead folds to Left, and the attack text is attackDescTxt_ at Left's
        // integer value.
        attackTxt_.text = attackDescTxt_[Convert.ToInt32(tacticsAttackMaxType_)];
        defensekTxt_.text = defensekDescTxt_[Convert.ToInt32(defensekType)];
        switchPassBallType(passBallTxt_, attackType);
    }
    TacticsAttackMaxType showAttackMaxType(TacticsAttackType attackType)
    {
        // Attack types that are not listed stay at None, which then indexes the array at None's
        // value.
        TacticsAttackMaxType tmp = TacticsAttackMaxType.None;
        switch (attackType)
        {
            case TacticsAttackType.Middle:
                tmp = TacticsAttackMaxType.Middle;
                break;
            case TacticsAttackType.LongPass:
                tmp = TacticsAttackMaxType.LongPass;
                break;
            case TacticsAttackType.SideAI:
            case TacticsAttackType.SideHead:
            case TacticsAttackType.SideGround:
                tmp = TacticsAttackMaxType.Side;
                break;
            case TacticsAttackType.RightAI:
            case TacticsAttackType.RightHead:
            case TacticsAttackType.RightGround:
                tmp = TacticsAttackMaxType.Right;
                break;
            case TacticsAttackType.LeftAI:
            case TacticsAttackType.LeftHead:
            case TacticsAttackType.LeftGround:
                tmp = TacticsAttackMaxType.Left;
                break;
        }
        return tmp;
    }
    void switchPassBallType(Text text, TacticsAttackType passBallType)
    {
        string tmpTxt = "";
        // The AI, Head and Ground variants select entries 0, 1 and 2 whatever their side. Middle,
        // LongPass and any other type leave the text empty.
        switch (passBallType)
        {
            case TacticsAttackType.SideAI:
            case TacticsAttackType.LeftAI:
            case TacticsAttackType.RightAI:
                tmpTxt = passBallDescTxt_[0];
                break;
            case TacticsAttackType.LeftHead:
            case TacticsAttackType.RightHead:
            case TacticsAttackType.SideHead:
                tmpTxt = passBallDescTxt_[1];
                break;
            case TacticsAttackType.LeftGround:
            case TacticsAttackType.RightGround:
            case TacticsAttackType.SideGround:
                tmpTxt = passBallDescTxt_[2];
                break;
        }
        text.text = tmpTxt;
    }

    void closeButton_click()
    {
        UIExtend.CCClose(this.transform, true);
    }
}
