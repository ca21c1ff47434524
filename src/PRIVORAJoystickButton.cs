/*
 * Base for joystick action buttons: a click, when logicEnable allows it, shows buttonFx_ and
 * switches the AI joystick manager to the state last given through setState.
 */
using System.Collections;
using UnityEngine;

public abstract class PRIVORAJoystickButton : PRIVORAClickAndKeyshotBehaviour {
    [SerializeField]
    protected GameObject buttonFx_;

    public bool logicEnable = true;
    public bool logicAlpha = true;

    protected PRIVORAJoyState exeState;


    void Start()
	{
        buttonFx_.gameObject.SetActive(false);
	}

    protected override bool CanClick()
    {
        buttonFx_.gameObject.SetActive(false);
        return this.logicEnable;
    }

    public void setState(PRIVORAJoyState state) {
        buttonFx_.gameObject.SetActive(false);
        this.exeState = state;
    }

    protected override IEnumerator SyncClick() {
        buttonFx_.gameObject.SetActive(false);
        // Hidden then shown so the effect restarts even if it was still active.
        buttonFx_.gameObject.SetActive(true);

        PRIVORACoreGameManager.current.aiJoystickManager.changeState(exeState);

        yield return new WaitForEndOfFrame();
    }

}
