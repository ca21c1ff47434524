/*
 * Tab bar of toggles. Awake records whichever toggle starts on as the selected one and hooks every
 * toggle, so that a change recolors its child Text and, when the toggle turns on, makes it the
 * selected tab.
 */
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAToggleTabs : PRIVORAMaskBehaviour {

    [SerializeField]
    protected Toggle[] toggleTabs_;

    [SerializeField]
    protected Toggle selectToggleTabs_;


    protected virtual void Awake() {
        for (int i = 0; i < toggleTabs_.Length; i++) {
            Toggle toggle = toggleTabs_[i];
            if (toggle.isOn) {
                selectToggleTabs_ = toggle;
            }
            // toggle is declared inside the loop, so each listener captures its own toggle.
            toggle.onValueChanged.AddListener((bool value) => {
                OnToggleClick(toggle, value);
            });
        }
    }


    [SerializeField]
    protected Color selectedColor = Color.white;
    [SerializeField]
    protected Color unselectedColor = new Color(48 / 255f, 138 / 255f, 202 / 255f, 1);

    /// <summary>
    /// Awake does not call this, so text colors are set only once a toggle changes.
    /// </summary>
    protected virtual void OnToggleClick(Toggle toggle, bool isOn) {
        Text text = toggle.gameObject.GetComponentInChildren<Text>();
        if (text != null) {
            text.color = isOn ? selectedColor : unselectedColor;
        }
        if (isOn) {
            selectToggleTabs_ = toggle;
        }
    }
}
