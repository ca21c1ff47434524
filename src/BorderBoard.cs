/*
 * Shows a border awarded to the player, loading its sprite and entity name by id in loadData, and
 * destroys itself when the close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class BorderBoard : MonoBehaviour
{
    [SerializeField]
    protected Image borderImage_;

    [SerializeField]
    protected Text text_;

    [SerializeField]
    protected Button closeButton_;

    void Start()
    {
        CMM.current.playSoundEffect("Audio/specialAward");
        closeButton_.onClick.AddListener(closeButton_click);
    }

    public void loadData(int borderId)
    {
        borderImage_.sprite = CMM.current.ui.createSprite<Border>(borderId);
        Border entity = CCEntityFactory.create<Border>(borderId);
        text_.text = entity.name;
    }

    void closeButton_click()
    {
        CMM.current.playSoundEffect("Audio/receiveItems");
        // Destroyed immediately rather than at frame end, after the closing sound starts.
        DestroyImmediate(gameObject);
    }
}
