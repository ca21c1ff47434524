/*
 * Single-button message box: setText fills the message, and the button wired in Start simply
 * closes the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmSingleBoard : MonoBehaviour
{

    [SerializeField]
    private Text text_;

    [SerializeField]
    private Button sureBtn_;

    void Start()
    {
        sureBtn_.onClick.AddListener(sureClick);
    }

    public void setText(string msg)
    {
        text_.text = msg;
    }

    private void sureClick()
    {
        UIExtend.CCClose(gameObject.transform);
    }
}
