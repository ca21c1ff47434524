/*
 * A confirm dialog nested under an EnchantBoard that displays a supplied message. Confirm forwards
 * to the board and destroys the dialog immediately, while cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnchantConfirmBoard : MonoBehaviour
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button cancelButton_;

    EnchantBoard enchantBoard_;

    void Start()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        cancelButton_.onClick.AddListener(cancelClick);
        // Looked up once at startup, so the dialog must already sit beneath an EnchantBoard.
        enchantBoard_ = this.CCFindInParents<EnchantBoard>();
    }

    public void loadData(string textInfo)
    {
        text_.text = textInfo;
    }

    void confirmClick()
    {
        enchantBoard_.confirmBoardClick();
        DestroyImmediate(transform.gameObject);
    }

    void cancelClick()
    {
        UIExtend.CCClose(transform, true);
    }
}
