/*
 * Fills a tactics tip with text and images. loadData first reduces the detailed attack type to one
 * of five coarse categories. That category, and the defense type, then index serialized arrays of
 * text keys and sprites, and the text keys are localized before display. The pass-ball line
 * depends only on whether the attack variant is AI, Head or Ground. The close button, wired in
 * Start, closes this transform through UIExtend.CCClose.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// The integer value of each member is used directly as an array index in
/// PRIVORATacticsfTip.loadData, so the order of members matters.
/// </summary>
public enum TacticsAttackMaxType
{
    /// <summary>
    /// None is the result for any attack type that showAttackMaxType does not list.
    /// </summary>
    None,
    Middle,
    LongPass,
    Side,
    Right,
    Left,
}
public class PRIVORATacticsfTip : MonoBehaviour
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
	
	[SerializeField]
	protected Image attackImage_;

	[SerializeField]
	protected Image defensekImage_;

    [SerializeField]
    protected Sprite[] attackDescSprite_;

    [SerializeField]
    protected Sprite[] defensekDescSprite_;

    void Start()
    {
        closeButton_.onClick.AddListener(closeButton_click);
    }

    public void loadData(PRIVORATacticsAttackType attackType, PRIVORATacticsDefenseType defensekType)
    {
        TacticsAttackMaxType maxType= showAttackMaxType(attackType);
        // Text arrays are indexed by the raw enum value, so index 0 belongs to None; for example,
        // Side (3) reads attackDescTxt_[3].
        attackTxt_.text = DFCI.TechnicalTermlocalize(attackDescTxt_[Convert.ToInt32(maxType)]);
        defensekTxt_.text = DFCI.TechnicalTermlocalize(defensekDescTxt_[Convert.ToInt32(defensekType)]);
		// Sprite arrays have no slot for None, so they are indexed by the value minus one: Side
		// (3) reads attackDescSprite_[2]. A category of None would give index -1, so the attack
		// type must map to a real category.
		attackImage_.sprite = attackDescSprite_[Convert.ToInt32(maxType)-1];
		// The defense sprite follows the same minus-one rule as the attack sprite, while the
		// defense text above uses the raw value.
		defensekImage_.sprite = defensekDescSprite_[Convert.ToInt32(defensekType)-1];
        switchPassBallType(passBallTxt_, attackType);
    }

    private TacticsAttackMaxType showAttackMaxType(PRIVORATacticsAttackType attackType)
    {
        TacticsAttackMaxType _maxType = TacticsAttackMaxType.None;
        // Each direction's AI, Head and Ground variants fall into one shared category; Middle and
        // LongPass map to themselves.
        switch (attackType)
        {
            case PRIVORATacticsAttackType.Middle:
                _maxType = TacticsAttackMaxType.Middle;
                break;
            case PRIVORATacticsAttackType.LongPass:
                _maxType = TacticsAttackMaxType.LongPass;
                break;
            case PRIVORATacticsAttackType.SideAI:
            case PRIVORATacticsAttackType.SideHead:
            case PRIVORATacticsAttackType.SideGround:
                _maxType = TacticsAttackMaxType.Side;
                break;
            case PRIVORATacticsAttackType.RightAI:
            case PRIVORATacticsAttackType.RightHead:
            case PRIVORATacticsAttackType.RightGround:
                _maxType = TacticsAttackMaxType.Right;
                break;
            case PRIVORATacticsAttackType.LeftAI:
            case PRIVORATacticsAttackType.LeftHead:
            case PRIVORATacticsAttackType.LeftGround:
                _maxType = TacticsAttackMaxType.Left;
                break;
        }
        return _maxType;
    }
    //攻击战术传球方向
    private void switchPassBallType(Text text,PRIVORATacticsAttackType passBallType )
    {
        string passBallStr = "";
        // The index is the delivery style, whatever the side: AI gives 0, Head gives 1, Ground
        // gives 2. Middle, LongPass and any other types keep the empty string.
        switch (passBallType)
        {
            case PRIVORATacticsAttackType.SideAI:
            case PRIVORATacticsAttackType.LeftAI:
            case PRIVORATacticsAttackType.RightAI:
                passBallStr = passBallDescTxt_[0];
                break;
            case PRIVORATacticsAttackType.LeftHead:
            case PRIVORATacticsAttackType.RightHead:
            case PRIVORATacticsAttackType.SideHead:
                passBallStr = passBallDescTxt_[1];
                break;
            case PRIVORATacticsAttackType.LeftGround:
            case PRIVORATacticsAttackType.RightGround:
            case PRIVORATacticsAttackType.SideGround:
                passBallStr = passBallDescTxt_[2];
                break;
        }
        text.text = DFCI.TechnicalTermlocalize(passBallStr);
    }

    private void closeButton_click()
    {
        UIExtend.CCClose(transform, true);
    }




}
