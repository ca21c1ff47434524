/*
 * Keeps a UI avatar pinned to a point fixed on a rotating sphere, and scales it when it becomes or
 * stops being the selected league.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class League2D : MonoBehaviour
{
    [HideInInspector]
    public Transform sphereTrans;
    [HideInInspector]
    public Vector3 spherePoint;

    [SerializeField]
    Text text_;

    void LateUpdate()
    {
        var pos = getBindingPos();
        // Offset of 2 along z from the bound point; with no sphere the avatar sits at (0, 0, -2).
        pos.z -= 2;
        transform.position = pos;
    }

    internal Vector3 getBindingPos()
    {
        if (sphereTrans == null) return Vector3.zero;
        return sphereTrans.TransformPoint(spherePoint);
    }

    internal void makeBig()
    {
        transform.SetAsLastSibling();
        transform.stopAllAction();
        transform.runAction(new CCEaseSineOut(new CCScaleTo(4, 0.25f)));
    }

    public void setText(string text)
    {
        text_.text = text;
    }

    internal void makeSmall()
    {
        transform.stopAllAction();
        transform.runAction(new CCScaleTo(1, 0.25f));
    }
}
