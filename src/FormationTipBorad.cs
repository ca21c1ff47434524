/*
 * Shows a name and a message in two text fields set by setText; the close button, wired in Start,
 * closes this board through UIExtend.CCClose.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class FormationTipBorad : MonoBehaviour 
{
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Text text_;
    void Start () 
    {
        closeButton_.onClick.AddListener(closeButton_click);
    }

    public void setText(string name , string msg)
    {
        name_.text = name;
        text_.text = msg;
    }

    void closeButton_click()
    {
        UIExtend.CCClose(this.transform, true);
    }
}
