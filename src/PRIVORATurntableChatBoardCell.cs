/*
 * A single row of the win feed; loadData puts the prepared message into its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableChatBoardCell : MonoBehaviour {

    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected LayoutElement element;
    public void loadData(string mes)
    {
        text_.text = mes;
    }
}
