/*
 * Drives the red-pack and mail buttons. A red-pack click goes to the chat switch found two levels
 * up, and the mail button opens the mail board and clears a new-mail dot that a global flag
 * raises.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARedPacketPart : MonoBehaviour {

    [SerializeField]
    protected Button btnRedPack_;
    [SerializeField]
    protected Button btnMail_;
    [SerializeField]
    protected Image redMailImg_;

    void Awake() {
        btnRedPack_.onClick.AddListener(OnRedPackClick);
        btnMail_.onClick.AddListener(OnMailClick);
    }

    public void ResetRedPackTip() {
        btnRedPack_.gameObject.SetActive(false);
    }

    void OnRedPackClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.parent.parent.GetComponentInChildren<PRIVORAChatSwitch>().OnRedPack();
    }

    void OnEnable() {
        if (!DFCGM.current.PRIVORAPlayerClub.IsJoinUnion()) {
            btnRedPack_.gameObject.SetActive(false);
        }
    }

    void Update() {
        // The flag is cleared once it is read, so each raise shows the dot once; only the mail
        // click hides the dot again.
        if (CCGlobalVariable.notifyMail) {
            redMailImg_.gameObject.SetActive(true);
            CCGlobalVariable.notifyMail = false;
        }
    }

    void OnMailClick() {
        // While passGuide(204) is false the click does nothing, and the dot stays lit.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(204)) return;
        redMailImg_.gameObject.SetActive(false);
        CMM.current.ui.showScale<PRIVORASysMailBoard>("Prefabs/UI/Mail/");

    }
}
