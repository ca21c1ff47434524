/*
 * Each synced click or keyshot toggles visibility of the Text component found in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DebugTips : CCClickAndKeyshotBehaviour {

    Text text_;
    protected override void Awake()
    {
        base.Awake();
        text_ = this.GetAnyComponent<Text>();

    }

    protected override IEnumerator SyncClick()
    {
        text_.enabled = !text_.enabled;
        yield return new WaitForEndOfFrame();
    }
}
