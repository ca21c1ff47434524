/*
 * Base for action buttons that drive the AI joystick manager. A click is allowed only while
 * logicEnable is true, restarts the button effect and switches the manager to the state last given
 * to setState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class JoystickButton : CCClickAndKeyshotBehaviour {

    [SerializeField]
    protected GameObject buttonFx_;
    protected JoyState exeState;
    public bool logicEnable = true;
    public bool logicAlpha = true;
    void Start() {
        buttonFx_.gameObject.SetActive(false);
    }

    protected override bool CanClick() {
        buttonFx_.gameObject.SetActive(false);
        return logicEnable;
    }

    public void setState(JoyState state) {
        buttonFx_.gameObject.SetActive(false);
        exeState = state;
    }
    
    protected override IEnumerator SyncClick() {
        buttonFx_.gameObject.SetActive(false);
        // Turning the effect off and then on restarts it, even if it was already showing.
        buttonFx_.gameObject.SetActive(true);
        CoreGameManager.current.aiJoystickManager.changeState(exeState);
        yield return new WaitForEndOfFrame();
    }
}
