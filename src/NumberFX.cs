/*
 * Shows a short floating label. The text property finds the child Text on first use and caches it,
 * Start runs one action sequence on the transform, and end destroys the object when the sequence
 * reaches it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating text (e.g. "速度 +3") that rises and fades over duration seconds, then goes away.
/// </summary>
public class NumberFX : MonoBehaviour
{
    public float duration = 1f;

    private Text label_;
    public string text
    {
        get { return label().text; }
        set { label().text = value; }
    }

    private Text label()
    {
        if (label_ == null)
        {
            label_ = GetComponentInChildren<Text>();
        }
        return label_;
    }

    protected virtual void Start()
    {
        // With duration 1 the label rises 40 units over 0.6 s, then moves 30 more over 0.4 s while
        // fading to transparent over 0.5 s, and then end is called.
        transform.runActions(
            new CCMoveByAP(new Vector3(0, 40, 0), 0.6f * duration),
            new CCSpawn(
                new CCMoveByAP(new Vector3(0, 30, 0), 0.4f * duration),
                new CCFadeAllTo(0f, 0.5f * duration)
            ),
            new CCCallFunc(end));
    }

    protected virtual void end()
    {
        Destroy(gameObject);
    }
}
