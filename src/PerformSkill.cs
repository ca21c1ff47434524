/*
 * Button that pulses when clicked, dims when set non-interactable, and resets its clicked flag
 * each time it is shown.
 */
using UnityEngine;
using System.Collections;

public class PerformSkill : ButtonAppearFX, ICCShowHide
{
    public RectTransform rectTrans;
    CanvasRenderer buttonRenderder_;
    public bool clicked;

    protected override void Awake()
    {
        base.Awake();
        rectTrans = transform as RectTransform;
        buttonRenderder_ = GetComponent<CanvasRenderer>();
    }

    public void switchColor(int idx)
    {

    }

    /// <summary>
    /// Only the alpha changes, to 1 or 0.5; input is not blocked here.
    /// </summary>
    public void setInteractable(bool enable)
    {
        float f = enable == true ? 1f : 0.5f;
        buttonRenderder_.SetAlpha(f);
    }

    protected override IEnumerator SyncClick()
    {
        // Stays true until show is called again; the scale pulses to 1.1 and then back to 1.
        clicked = true;
        transform.runActions(
           new CCScaleTo(1.1f, 0.1f),
            new CCScaleTo(1f, 0.05f));
        yield return new WaitForFixedUpdate();
    }

    public void show()
    {
        clicked = false;
        gameObject.SetActive(true);
    }
    public void hide()
    {

        gameObject.SetActive(false);
    }
}
