/*
 * Shows one card-fetter entry: a name, a count, a row of progress points, an icon with a glow that
 * depends on the fetter type, and a button. Three LoadData overloads fill the same widgets from
 * different sources: live server fetter data, a bare config fetter, or a preview of the next
 * fetter count. Each overload leaves behind flags (single, pre, showPre_, showTip_, fetterOpen_)
 * and cached fetters. OnItemClick reads these, so a LoadData call must come before the button is
 * pressed. On click, the single path toggles a small tip board under parent_, and the other path
 * opens the fetter detail board.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PRIVORALineUpFetterItem : MonoBehaviour
{
    [SerializeField]
    protected Text name_;

    [SerializeField]
    protected Text number_;

    [SerializeField]
    protected Image[] points_;

    [SerializeField]
    protected Image[] pointLights_;

    [SerializeField]
    protected Image icon_;

    [SerializeField]
    protected Image light_;
    
    [SerializeField]
    protected Sprite[] lights_;

    [SerializeField]
    protected Button btnFetter_;

    [SerializeField]
    protected Animator fetterActivate_;

    /// <summary>
    /// Config fetter whose name, memo and point counts feed both the widgets and the tip text.
    /// </summary>
    private PRIVORACardFetter privoRaCardFetter_;
    /// <summary>
    /// Server fetter state, passed on to the detail board when the item is not in single mode.
    /// </summary>
    private ServerCardFetter serverCardFetter_;
    private Transform parent_;
    private Vector2 offset_;
    /// <summary>
    /// Set by the second and third overloads; it makes a click show the small tip instead of the
    /// detail board.
    /// </summary>
    private bool single = false;
    private bool showTip_ = true;
    /// <summary>
    /// Set only by the preview overload; it makes the tip show "count/max" and the memo for that
    /// count.
    /// </summary>
    private bool pre = false;
    private bool showPre_;
    private bool fetterOpen_;
    /// <summary>
    /// Stays 0 when the preview overload gets a null server fetter, so the preview then starts from
    /// zero.
    /// </summary>
    private int cardNum = 0;

    // Use this for initialization
    void Start()
    {
        // The listener is added in Start, so the button does nothing until the object has started.
        btnFetter_.onClick.AddListener(OnItemClick);
    }

    /// <summary>
    /// parent_ and fetterOpen_ are stored before the null returns, so a later click still has them
    /// even when the widgets were not refreshed.
    /// </summary>
    public void LoadData(ServerCardFetter serverCardFetter, Transform parent, bool fetterOpen, bool newActive)
    {
        fetterOpen_ = fetterOpen;
        parent_ = parent;
        if (serverCardFetter == null) {
            return;
        }

        serverCardFetter_ = serverCardFetter;
        var cardFetter = PRIVORAEntityFactory.create<PRIVORACardFetter>(serverCardFetter.id);
        if (cardFetter == null) {
            return;
        }

        privoRaCardFetter_ = cardFetter;
        name_.text = cardFetter.name;
        number_.text = serverCardFetter.fetterLength.ToString();

        var hadCount = cardFetter.getCardfetterNumber(serverCardFetter.fetterLength);
        var totalCount = cardFetter.getCardfetterTotalNumber();
        for (int i = 0, iMax = points_.Length; i < iMax; i++) {
            // Example: with hadCount 2, totalCount 3 and 5 points, points 0 and 1 are white, point
            // 2 is black, and points 3 and 4 are hidden.
            points_[i].color = i <= hadCount - 1 ? Color.white : Color.black;
            points_[i].gameObject.SetActive(i < totalCount);
        }
        icon_.sprite = CMM.current.ui.createSprite<PRIVORACardFetter>(cardFetter.id);
        icon_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(44, 44) : new Vector2(40, 40);
        // lights_ is indexed by type - 1, so type 1 takes the first sprite; type must be at least
        // 1 and within the array.
        light_.sprite = lights_[cardFetter.type - 1];
        light_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(77, 77) : new Vector2(70, 70);
        icon_.color = hadCount > 0 ? Color.white : Color.black;

        if (newActive) {
            // If the animator is already running, the activation clip restarts from time 0 on
            // layer 0; otherwise enabling it lets its default state play.
            if (fetterActivate_.enabled) {
                fetterActivate_.Play("FetterActivate", 0, 0);
            }
            else {
                fetterActivate_.enabled = true;
            }
        }
    }

    /// <summary>
    /// Config-only mode: no count, and every point is hidden. The icon is lit by fetterOpen rather
    /// than by a count. When showTip is false, the name is blank and clicks are ignored.
    /// </summary>
    public void LoadData(PRIVORACardFetter cardFetter, Transform parent, Vector2 offset, bool fetterOpen, bool showTip = true)
    {
        single = true;
        showTip_ = showTip;
        parent_ = parent;
        offset_ = offset;
        fetterOpen_ = fetterOpen;
        if (cardFetter == null) {
            return;
        }

        privoRaCardFetter_ = cardFetter;
        name_.text = showTip ? cardFetter.name : "";
        number_.text = "";

        for (int i = 0, iMax = points_.Length; i < iMax; i++) {
            points_[i].gameObject.SetActive(false);
        }
        icon_.sprite = CMM.current.ui.createSprite<PRIVORACardFetter>(cardFetter.id);
        icon_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(44, 44) : new Vector2(40, 40);
        light_.sprite = lights_[cardFetter.type - 1];
        light_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(77, 77) : new Vector2(70, 70);
        // With raycasting off, the icon no longer catches pointer hits; OnItemClick also returns
        // early when showTip_ is false.
        icon_.raycastTarget = showTip_;
        icon_.color = fetterOpen ? Color.white : Color.black;
    }

    /// <summary>
    /// Preview mode: fetterOpen_ is read from the player club instead of being passed in. The count
    /// shown is the next level when showPre is true.
    /// </summary>
    public void LoadData(ServerCardFetter serverCardFetter, PRIVORACardFetter cardFetter, Transform parent, Vector2 offset, bool showPre = true)
    {
        single = true;
        pre = true;
        showPre_ = showPre;
        parent_ = parent;
        offset_ = offset;
        fetterOpen_ = DFCGM.current.PRIVORAPlayerClub.fetterOpen;
        if (serverCardFetter != null) {
            cardNum = serverCardFetter.fetterLength;
        }
        serverCardFetter_ = serverCardFetter;
        privoRaCardFetter_ = cardFetter;
        name_.text = "";

        var hadCount = cardFetter.getCardfetterNumber(cardNum);
        var totalCount = cardFetter.getCardfetterTotalNumber();
        for (int i = 0, iMax = points_.Length; i < iMax; i++) {
            points_[i].color = i <= hadCount - 1 ? Color.white : Color.black;
            points_[i].gameObject.SetActive(i < totalCount);
        }

		// Example: cardNum 2 with showPre gives number 3, and only the point lights whose
		// configured count equals 3 are enabled.
		var number = showPre ? cardNum + 1 : cardNum;
        number_.text = number.ToString();
        for (int i = 0, iMax = pointLights_.Length; i < iMax; i++) {
			if (showPre) {
				var pointNumber = cardFetter.getCardfetterNumberByIndex (i);
				pointLights_ [i].enabled = pointNumber == number;
			} else {
				pointLights_ [i].enabled = false;
			} 
        }
        // The icon is lit by the count at the previewed number, not by the current count.
        var preCount = cardFetter.getCardfetterNumber(number);
        icon_.sprite = CMM.current.ui.createSprite<PRIVORACardFetter>(cardFetter.id);
        icon_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(44, 44) : new Vector2(40, 40);
        light_.sprite = lights_[cardFetter.type - 1];
        light_.rectTransform.sizeDelta = cardFetter.type == 2 ? new Vector2(77, 77) : new Vector2(70, 70);
        icon_.color = preCount > 0 ? Color.white : Color.black;
    }


    protected void OnItemClick()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
            return;
        }
        if (!showTip_)
        {
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        if (single) {   // 当前这项
            if (parent_ != null)
            {
                // An existing tip board under parent_ is reused; a new one is shown only when none
                // is found.
                var showTip = parent_.GetComponentInChildren<PRIVORASmallTipBoard>();
                if (showTip == null)
                {
                    showTip = CMM.current.ui.show<PRIVORASmallTipBoard>("Prefabs/UI/Lineup/", parent_);
                }

                string tipStr = string.Empty;
                // 羁绊预览
                if (pre)
                {
                    // Uses the same number as number_ shows, so the tip and the label agree.
                    var cfgNumber = showPre_ ? cardNum + 1 : cardNum;
                    tipStr = string.Format("{0}（{1}/{2}）\n{3}", privoRaCardFetter_.name, cfgNumber, privoRaCardFetter_.getCardfetterMaxNumber(), privoRaCardFetter_.cardfetterMemo(cfgNumber));
                }
                else
                {
                    tipStr = privoRaCardFetter_.name + "\n" + privoRaCardFetter_.cardfetterMemo(0);
                }

                if (!fetterOpen_)
                {
                    tipStr = string.Format("{0}\n联赛等级{1}开启羁绊", tipStr, DFCGM.current.PRIVORAPlayerClub.fetterOpenName);
                }

                // Clicking an item whose text is already on the board closes the board, so
                // repeated clicks toggle the tip.
                if (showTip.tipText_.text.Equals(tipStr))
                {
                    UIDFCExtend.PRIVORAClose(showTip.transform, true);
                    return;
                }
                showTip.ShowTip(tipStr, parent_, offset_);
            }
        } else {
            // During the fetter guide match, an unfinished guide step is closed before the detail
            // board opens.
            if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10411))
            {
                DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10411);
            }
            var fetterItem = CMM.current.ui.show<PRIVORALineUpFetterDetailBoard>("Prefabs/UI/Lineup/", parent_);
            fetterItem.LoadData(privoRaCardFetter_, serverCardFetter_);
        }
    }
}
