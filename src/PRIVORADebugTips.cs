/*
 * A click or key trigger that turns a Text component on the same object on or off. Awake caches
 * the component, and each click flips its enabled flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORADebugTips : PRIVORAClickAndKeyshotBehaviour
{
    Text text_;
    protected override void Awake()
    {
        base.Awake ();
        text_ = this.PRIVORAGetAnyComponent<Text>();
    }
    protected override IEnumerator SyncClick()
    {
        text_.enabled = !text_.enabled;
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Runs the base Awake setup again without looking up the Text again.
    /// </summary>
    public void init() {
        base.Awake();
    }
}
