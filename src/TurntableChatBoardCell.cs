/*
 * Holds one feed line and shows the given text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableChatBoardCell : MonoBehaviour
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected LayoutElement element;
    #region UnityMethod

    #endregion
    public void loadData(string mes)
    {
        text_.text = mes;
    }
}
